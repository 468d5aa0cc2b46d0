/*
 * A shooter that starts the Shoot animation when ZombieManager finds a zombie to shoot in its row.
 * When the animation calls Shoot through SnowCassiopeiaAnimTrigger, it fires one SnowStarBullet
 * from shootPointTransform and enters cooldown.
 */
using UnityEngine;

// 寒冰仙后
public class SnowCassiopeia : ShootPlant
{
    [Header("寒冰仙后")]
    [Tooltip("射击点")] public Transform shootPointTransform;

    public override PlantType plantType => PlantType.寒冰仙后;

    // 重写射击更新
    protected override void JudgeShootUpdate()
    {
        // 判断是否存在僵尸
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        Zombie targetZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);

        if (targetZombie == null) return;

        anim.SetTrigger("Shoot");
        // Blocks re-triggering until the shot, after which Shoot calls CdEnter.
        canShoot = false;
    }

    // 射击
    public override void Shoot()
    {
        // 播放射击声音
        AudioManager.Instance.PlayShootSfx();

        // 发射寒星子弹
        ShootSnowStarBullet();

        CdEnter();
    }

    // 发射寒冰星星子弹
    private void ShootSnowStarBullet()
    {
        SnowStarBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.snowStarBullet).GetComponent<SnowStarBullet>();
        bullet.InitStarBullet(attackValue, shootPointTransform.position, new Vector2(bulletSpeedValue, 0f), true, currentCell.point.y, shadow.transform.position.y);
    }
}
