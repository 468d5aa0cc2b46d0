/*
 * Star bullet variant. After the base damage, a zombie that is not dying goes into the cold state
 * for coldSeconds with a cold sound, and each hit shows a blue burst.
 */
using UnityEngine;

/// <summary>
/// 寒冰星星子弹：打中的僵尸变冷
/// </summary>
public class SnowStarBullet : StarBullet
{
    [Tooltip("寒冷时间")]
    public float coldSeconds = 10f;

    public override BulletType bulletType => BulletType.寒冰星星子弹;

    protected override void HitZombie(Zombie _zombie)
    {
        base.HitZombie(_zombie);
        if (!_zombie.isDying)
        {
            _zombie.TranslationToColdState(coldSeconds);
            AudioManager.Instance.PlayColdSfx();
        }
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.blueBulletBoomEft, transform.position);
}
