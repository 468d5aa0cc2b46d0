/*
 * Bubble bullet variant. After the base hit handling, a hit zombie that is not dying is poisoned
 * for poisonedSeconds, and each hit shows a green burst.
 */
using UnityEngine;

/// <summary>
/// 毒气泡子弹：穿过的僵尸中毒
/// </summary>
public class PoisonedBubbleBullet : BubbleBullet
{
    [Tooltip("中毒时间")]
    public float poisonedSeconds = 5f;

    public override BulletType bulletType => BulletType.毒气泡子弹;

    protected override void HitZombie(Zombie _zombie)
    {
        base.HitZombie(_zombie);
        // Checked after the base damage, since that damage may already have started the zombie
        // dying.
        if (!_zombie.isDying) _zombie.TranslationToPoisoned(poisonedSeconds);
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.greenBulletBoomEft, transform.position);
}
