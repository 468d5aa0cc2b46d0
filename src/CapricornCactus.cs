/*
 * A shooting plant that first runs the base shoot check and then triggers the Shoot animation when
 * ZombieManager reports a zombie to shoot in its row. The animation fires a WhiteSpikeBullet from
 * shootPoint through the trigger component and enters cooldown. A second path fires the same
 * bullet from highShootPoint through ExtendShoot, tied to the IsDetectBalloon animator flag that
 * JudgeExtendUpdate toggles. After each sorting override, the sprite mask is re-ranged around
 * extendBase's sorting order.
 */
using UnityEngine;

// 摩羯仙人
public class CapricornCactus : ShootPlant
{
    [Header("摩羯仙人")]
    [Tooltip("常态射击点")] public Transform shootPoint;
    [Tooltip("伸长射击点")] public Transform highShootPoint;
    [Tooltip("遮罩")] public SpriteMask sm;
    [Tooltip("伸长底座")] public SpriteRenderer extendBase;

    /// <summary>
    /// Holds the last value written to IsDetectBalloon, so the animator bool is set only when
    /// detection changes.
    /// </summary>
    private bool isExtend = false;

    // 获取fields
    public override PlantType plantType { get => PlantType.摩羯仙人; }

    #region 数组排序
    // 设置SpriteRenderer数组中的排序为最前
    public override void SetSrArrayMostFront()
    {
        base.SetSrArrayMostFront();
        // Recomputed after every base sorting change so the mask follows extendBase: with
        // extendBase at order 10, back becomes 9 and front 10.
        sm.frontSortingOrder = extendBase.sortingOrder;
        sm.backSortingOrder = extendBase.sortingOrder - 1;
    }

    // 设置透明的SpriteRenderer数组中的排序  ===> 颜色变透明
    public override void SetTransparentSrArraySort(Cell _targetCell)
    {
        base.SetTransparentSrArraySort(_targetCell);
        sm.frontSortingOrder = extendBase.sortingOrder;
        sm.backSortingOrder = extendBase.sortingOrder - 1;
    }

    protected override void EnableAwakeUpdate()
    {
        base.EnableAwakeUpdate();

        JudgeExtendUpdate();
    }

    // 设置SpriteRenderer数组中的排序
    public override void SetSrArraySort()
    {
        base.SetSrArraySort();
        sm.frontSortingOrder = extendBase.sortingOrder;
        sm.backSortingOrder = extendBase.sortingOrder - 1;
    }
    #endregion

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);

        isExtend = false;
    }

    // 重写射击更新
    protected override void JudgeShootUpdate()
    {
        base.JudgeShootUpdate();

        // 判断是否存在僵尸
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        Zombie targetZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);

        if (targetZombie == null) return;

        anim.SetTrigger("Shoot");
        // Blocks further triggers; Shoot calls CdEnter after firing.
        canShoot = false;
    }

    // 射击
    public override void Shoot()
    {
        // 发射尖刺子弹
        WhiteSpikeBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.whiteSpikeBullet).GetComponent<WhiteSpikeBullet>();
        bullet.InitSpikeBullet(attackValue, shootPoint.position, new Vector2(bulletSpeedValue, 0f), true, currentCell.point.y);

        // 播放射击音效
        AudioManager.Instance.PlayShootSfx();

        CdEnter();
    }

    private void JudgeExtendUpdate()
    {
        if (IsDetctetBalloon() && !isExtend)
        {
            anim.SetBool("IsDetectBalloon", true);
            isExtend = true;
        }

        if (!IsDetctetBalloon() && isExtend)
        {
            anim.SetBool("IsDetectBalloon", false);
            isExtend = false;
        }
    }

    // 是否探测到气球
    private bool IsDetctetBalloon()
    {
        bool isDetectBalloon = false;

        return isDetectBalloon;
    }

    public void ExtendShoot()
    {
        WhiteSpikeBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.whiteSpikeBullet).GetComponent<WhiteSpikeBullet>();
        // Unlike Shoot, this plays no sound and does not call CdEnter.
        bullet.InitSpikeBullet(attackValue, highShootPoint.position, new Vector2(bulletSpeedValue, 0f), true, currentCell.point.y);
    }
}
