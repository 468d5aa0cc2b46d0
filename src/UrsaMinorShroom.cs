/*
 * A short-range mushroom shooter that triggers the Shoot animation only for a zombie in its row at
 * most three cells ahead. The animation calls Shoot through UrsaMinorShroomAnimTrigger, which
 * fires either a spore bullet or a poisoned spore bullet, enters cooldown and plays the shot
 * sound.
 */
using UnityEngine;

// 小熊菇
public class UrsaMinorShroom : ShootPlant
{
    [Tooltip("射击点")] public Transform shootPointTransform;
    [Header("小熊菇")]
    [Tooltip("发射毒孢子子弹概率")] public int probabilityToShootPoisonedSporeBullet = 15;

    public override PlantType plantType { get => PlantType.小熊菇; }
    public override bool CanBeShoot => false;
    public override bool IsMushroom => true;

    // 重写射击更新
    protected override void JudgeShootUpdate()
    {
        // 判断是否存在僵尸
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        Zombie targetZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);

        if (targetZombie == null) return;

        // Uses cell-column distance, not world distance: a shroom in column 3 ignores a zombie in
        // column 7 (difference 4) but shoots one in column 6 (difference 3).
        if (targetZombie.currentCell.point.x - currentCell.point.x > 3) return;

        anim.SetTrigger("Shoot");
        canShoot = false;
    }

    // 射击
    public override void Shoot()
    {
        // With the default of 15, the rolls 0–14 out of 0–99 choose the poisoned bullet, a 15%
        // chance.
        bool isShootPoisonedSporeBullet = Random.Range(0, 100) < probabilityToShootPoisonedSporeBullet;

        if (!isShootPoisonedSporeBullet)
        {
            ShootSporeBullet();
        }
        else
        {
            ShootPoisonedSporeBullet();
        }

        CdEnter();

        AudioManager.Instance.PlaySmallShroomShootSfx();
    }

    // 射击孢子子弹
    private void ShootSporeBullet()
    {
        SporeBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.sporeBullet).GetComponent<SporeBullet>();
        bullet.transform.SetParent(BulletManager.Instance.transform);
        bullet.InitSporeBullet(attackValue, shootPointTransform.position, bulletSpeedValue, Vector3.right, true, currentCell.point.y);
    }

    // 射击毒孢子子弹
    private void ShootPoisonedSporeBullet()
    {
        PoisonedSporeBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.poisonedSporeBullet).GetComponent<PoisonedSporeBullet>();
        bullet.transform.SetParent(BulletManager.Instance.transform);
        bullet.InitSporeBullet(attackValue, shootPointTransform.position, bulletSpeedValue, Vector3.right, true, currentCell.point.y);
    }
}
