/*
 * Two-way shooter. JudgeShootUpdate starts the shot animation once ZombieManager finds a zombie in
 * its row, ahead or behind. The Shoot animation event then fires one star bullet from each shoot
 * point, enters cooldown and plays the shot sound.
 */
using UnityEngine;

/// <summary>
/// 双向巨蛇：同行前后任意一边有僵尸时，向前和向后各射一颗星星子弹
/// </summary>
public class SplitSerpens : ShootPlant
{
    [Tooltip("射击点")] public Transform shootPointTransform;
    [Tooltip("后方射击点")] public Transform backShootPointTransform;

    public override PlantType plantType => PlantType.双向巨蛇;

    protected override void JudgeShootUpdate()
    {
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        // The nearest zombie in the row, ahead or behind.
        Zombie targetZombie = ZombieManager.Instance.GetLineNearestShootZombie(currentCell.point.y, transform.position);

        if (targetZombie == null) return;

        anim.SetTrigger("Shoot");
        // Cleared when the animation is triggered, so the check does not trigger it again before
        // the shot fires.
        canShoot = false;
    }

    public override void Shoot()
    {
        ShootStar(shootPointTransform, bulletSpeedValue);
        // The back shot negates the x speed, e.g. 8 forward and -8 backward, both along the
        // plant's row.
        ShootStar(backShootPointTransform, -bulletSpeedValue);

        CdEnter();
        AudioManager.Instance.PlayShootSfx();
    }

    private void ShootStar(Transform _shootPoint, float _speedX)
    {
        BasicStarBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.starBullet).GetComponent<BasicStarBullet>();
        // The shadow y is passed so each bullet's shadow starts at the plant's ground level.
        bullet.InitStarBullet(attackValue, _shootPoint.position, new Vector2(_speedX, 0f), true, currentCell.point.y, shadow.transform.position.y);
    }
}
