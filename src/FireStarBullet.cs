/*
 * A fire star bullet that registers itself in the bullet manager's fire list while active. It
 * burns the zombies it hits and adds a combustion effect. Whenever IlluminateMist is called, it
 * clears fog within its light radius.
 */
using UnityEngine;

/// <summary>
/// 火焰星星子弹：烧伤僵尸，飞行时照亮迷雾
/// </summary>
public class FireStarBullet : StarBullet
{
    private float lightRadius = 1.5f;

    public override BulletType bulletType => BulletType.火焰星星子弹;

    // 飞行中的火焰子弹登记在子弹管理器中，迷雾管理器据此驱散迷雾
    private void OnEnable()
    {
        // Paired with the removal in ResetState, so the list holds only bullets that are in
        // flight.
        BulletManager.Instance.fireStarBulletList.Add(this);
    }

    protected override void ResetState()
    {
        base.ResetState();
        BulletManager.Instance.fireStarBulletList.Remove(this);
    }

    protected override void HitZombie(Zombie _zombie)
    {
        _zombie.TakeFireDamage(attackValue);
        // The combustion effect is taken from the pool and placed at the bullet's position.
        FireCombustion fireCombustion = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.fireStarBulletCombustionEft).GetComponent<FireCombustion>();
        fireCombustion.InitEft(transform.position);
        fireCombustion.DoSelfDestroy(0.41f);
        AudioManager.Instance.PlayCombustionSfx();
    }

    // 驱散附近的迷雾
    public void IlluminateMist()
    {
        for (int i = 0; i < MistManager.Instance.mistList.Count; i++)
        {
            // Distance is measured in world units; mist centres closer than 1.5 turn transparent.
            if (Vector2.Distance(transform.position, MistManager.Instance.mistList[i].transform.position) < lightRadius)
            {
                MistManager.Instance.mistList[i].BecomeTransparent();
            }
        }
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.redBulletBoomEft, transform.position);
}
