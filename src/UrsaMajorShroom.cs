using UnityEngine;

// 大熊菇
public class UrsaMajorShroom : ShootPlant
{
    [Tooltip("射击点")] public Transform shootPointTransform;
    [Header("大熊菇")]
    [Tooltip("发射毒气泡子弹概率")] public int probabilityToShootPoisonedBubbleBullet = 15;

    /// <summary>
    /// 射程（格）：比小熊菇的3格远一格
    /// </summary>
    private int shootRange = 4;

    /// <summary>
    /// Mushroom that sleeps by day and sprays bubbles that pierce every zombie within its range.
    /// </summary>
    public override PlantType plantType { get => PlantType.大熊菇; }
    public override bool IsMushroom => true;

    // 重写射击更新
    protected override void JudgeShootUpdate()
    {
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        Zombie targetZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);

        if (targetZombie == null) return;

        if (targetZombie.currentCell.point.x - currentCell.point.x > shootRange) return;

        anim.SetTrigger("Shoot");
        canShoot = false;
    }

    // 射击
    public override void Shoot()
    {
        bool isShootPoisonedBubbleBullet = Random.Range(0, 100) < probabilityToShootPoisonedBubbleBullet;

        BubbleBullet bullet = PoolManager.Instance.GetObj(isShootPoisonedBubbleBullet ? GameManager.Instance.BulletConf.poisonedBubbleBullet : GameManager.Instance.BulletConf.bubbleBullet).GetComponent<BubbleBullet>();
        bullet.InitSpikeBullet(attackValue, shootPointTransform.position, new Vector2(bulletSpeedValue, 0f), true, currentCell.point.y);
        // The bubble bursts once it has flown the range of cells.
        bullet.DoDelayDestroyBullet(shootRange * (CellManager.Instance.xCell + CellManager.Instance.xInterval) / bulletSpeedValue);

        CdEnter();

        AudioManager.Instance.PlayFumeShroomShootSfx();
    }
}
