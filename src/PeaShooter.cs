/*
 * A shooter that triggers the Shoot animation when ZombieManager finds a zombie to shoot in its
 * row. The animation calls Shoot through PeaShooterAnimationTrigger, which fires either a star
 * bullet or a double-damage arrow and then enters cooldown. The arrow chance grows by 10 points
 * after every star and is reset after every arrow.
 */
using UnityEngine;

// 平方射手
public class PeaShooter : ShootPlant
{
    [Tooltip("射击点")] public Transform shootPointTransform;
    [Header("平方射手")]
    [Tooltip("每次射击金箭的概率")] public int defaultProbabilityToShootArrow = 10;
    /// <summary>
    /// Running chance in percent for this plant, reset by InitPlant.
    /// </summary>
    private int probabilityToShootArrow = 10;

    // 获取fields
    public override PlantType plantType { get => PlantType.平方射手; }

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);

        // 重置概率
        probabilityToShootArrow = defaultProbabilityToShootArrow;
    }

    // 重写射击更新
    protected override void JudgeShootUpdate()
    {
        // 判断是否存在僵尸
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        Zombie targetZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);

        if (targetZombie == null) return;

        anim.SetTrigger("Shoot");
        canShoot = false;
    }

    // 射击
    public override void Shoot()
    {
        // Rolls 0–99 against the chance: starting at 10, each star raises it to 20, 30 and so on,
        // and from 100 upward an arrow is certain.
        bool isShootArrow = Random.Range(0, 100) < probabilityToShootArrow;

        // 播放射击声音
        AudioManager.Instance.PlayShootSfx();

        if (!isShootArrow)
        {
            ShootStar();
            probabilityToShootArrow += 10;
        }
        else
        {
            ShootArrow();

            if (isStrengtherByLeader)
            {
                // With isStrengtherByLeader the reset value is 20 points higher, e.g. 30 instead
                // of 10 with the default.
                probabilityToShootArrow = defaultProbabilityToShootArrow + 20;
            }
            else
            {
                probabilityToShootArrow = defaultProbabilityToShootArrow;
            }
        }

        CdEnter();
    }

    // 发射星星子弹
    private void ShootStar()
    {
        BasicStarBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.starBullet).GetComponent<BasicStarBullet>();
        bullet.InitStarBullet(attackValue, shootPointTransform.position, new Vector2(bulletSpeedValue, 0f), true, currentCell.point.y, shadow.transform.position.y);
    }

    // 发射金箭子弹
    private void ShootArrow()
    {
        ArrowBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.arrowBullet).GetComponent<ArrowBullet>();
        bullet.InitStarBullet(attackValue * 2, shootPointTransform.position, new Vector2(bulletSpeedValue, 0f), true, currentCell.point.y, shadow.transform.position.y);
    }
}
