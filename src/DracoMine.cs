/*
 * A mine that stays unarmed for readyTime, then plays the Ready animation while invincible; the
 * animation calls FinishReady through DracoMineAnimTrigger, which arms the mine and drops the
 * invincibility. While armed, each awake update asks ZombieManager for a zombie in attack range,
 * underground ones included, and on a hit starts Boom. Boom collects same-row zombies within
 * boomDis, damages them, plays effects and kills the mine. A mine that dies while still armed
 * explodes through the death hook instead. boomZombieList is filled for each explosion and cleared
 * in ResetState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 天龙地雷
/// </summary>
public class DracoMine : AttackPlant
{
    [Header("天龙地雷")]
    [Tooltip("准备时间")] public float readyTime;
    [Tooltip("是否准备完成")] public bool isReady = false;

    [Tooltip("雷体")] public SpriteRenderer mineBodySr;
    [Tooltip("眼睛")] public SpriteRenderer eyesSr;
    [Tooltip("遮罩")] public SpriteMask sm;

    /// <summary>
    /// Horizontal reach of the blast: zombies whose DetectPos.x lies within 1.94 units on either
    /// side of the mine are hit.
    /// </summary>
    private float boomDis = 1.94f;
    /// <summary>
    /// Filled by AddBoomZombieList, damaged by DoDamage and emptied by ResetState.
    /// </summary>
    protected List<Zombie> boomZombieList = new List<Zombie>();

    public override PlantType plantType { get => PlantType.天龙地雷; }
    public override bool CanBeShoot => false;
    public override bool CanGrowOnLilyPad => false;

    // 初始化
    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);
        isReady = false;
        // Each initialisation restarts the arming countdown.
        StartCoroutine(EnterIdle());
    }

    #region 遮罩设置
    // 设置SpriteRenderer数组中的排序为最前
    public override void SetSrArrayMostFront()
    {
        base.SetSrArrayMostFront();
        // The mask spans one order below the body to one above the eyes and is recomputed after
        // every sort change; for example, body 5 and eyes 7 give back 4 and front 8.
        sm.frontSortingOrder = eyesSr.sortingOrder + 1;
        sm.backSortingOrder = mineBodySr.sortingOrder - 1;
    }

    // 设置透明的SpriteRenderer数组中的排序
    public override void SetTransparentSrArraySort(Cell _targetCell)
    {
        base.SetTransparentSrArraySort(_targetCell);
        sm.frontSortingOrder = eyesSr.sortingOrder + 1;
        sm.backSortingOrder = mineBodySr.sortingOrder - 1;
    }

    // 设置SpriteRenderer数组中的排序
    public override void SetSrArraySort()
    {
        base.SetSrArraySort();
        sm.frontSortingOrder = eyesSr.sortingOrder + 1;
        sm.backSortingOrder = mineBodySr.sortingOrder - 1;
    }
    #endregion

    protected override void EnableAwakeUpdate()
    {
        base.EnableAwakeUpdate();
        DetectZombieUpdate();
    }

    // 地雷探测僵尸检测
    private void DetectZombieUpdate()
    {
        // 未准备完成则不检测
        if (!isReady) return;

        // 判断是否存在僵尸
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        // 如果检测到了僵尸,触发爆炸
        Zombie detectZombie = ZombieManager.Instance.GetZombieAndUnderGroundByAttackRange(currentCell.point.y, transform.position, shortDetectDis, shorterDetectDis);

        if (detectZombie == null) return;

        // 触发一次性爆炸
        StartCoroutine(Boom());
    }

    // 引爆
    private IEnumerator Boom()
    {
        // The blast waits one short frame, then removes the mine through Die; disarmed first, so
        // dying does not blow it up a second time.
        yield return new WaitForSeconds(0.001f);

        BoomZombie();

        // 已经爆炸过，死亡时不再爆炸
        isReady = false;

        // 自身死亡
        Die();
    }

    // 爆炸僵尸
    private void BoomZombie()
    {
        AddBoomZombieList();

        // 对范围内僵尸造成伤害
        DoDamage();

        // 生成爆炸烟雾特效
        DragonEft dragonEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.dragonEft).GetComponent<DragonEft>();
        dragonEft.InitEft(transform.position);

        // 屏幕震动
        Utils.CameraShake();

        // 播放爆炸音效
        AudioManager.Instance.PlayMineBoomSfx();
    }

    // 进入待机
    private IEnumerator EnterIdle()
    {
        yield return new WaitForSeconds(readyTime);
        anim.SetTrigger("Ready");
        // The mine is invincible from the start of Ready until FinishReady, which the animation
        // calls.
        isInvincible = true;

        // 播放褐色土壤粉碎特效
        ParticleEft dirtFx = Instantiate(GameManager.Instance.GameConf.potatoDirtEffect.gameObject).GetComponent<ParticleEft>();
        dirtFx.InitParticleEft(transform.position - new Vector3(0, 0.5f));

        // 播放土壤破碎音效
        AudioManager.Instance.PlayMineDirtSfx();
    }

    // 完成准备
    public void FinishReady()
    {
        isReady = true;
        isInvincible = false;
    }

    // 添加爆炸僵尸
    private void AddBoomZombieList()
    {
        if (ZombieManager.Instance.IsHaveZombie())
        {
            for (int i = 0; i < ZombieManager.Instance.zombieList.Count; i++)
            {
                if (ZombieManager.Instance.zombieList[i] != null)
                {
                    Zombie zombie = ZombieManager.Instance.zombieList[i];

                    // Matching uses CanBeDetectUndetGround so underground zombies count, skips
                    // dying ones, and compares x inclusively: with boomDis 1.94, a zombie exactly
                    // 1.94 units away is hit.
                    if (zombie.CanBeDetectUndetGround() && !zombie.isDying && zombie.currentCell.point.y == currentCell.point.y && Mathf.Abs(zombie.DetectPos.x  - transform.position.x) <= boomDis)
                    {
                        boomZombieList.Add(zombie);
                    }
                }
            }
        }
    }

    // 对范围内僵尸造成伤害
    private void DoDamage()
    {
        for (int i = 0; i < boomZombieList.Count; i++)
        {
            // Each entry is checked again against ZombieManager's live list, so a zombie removed
            // from that list since it was collected takes no damage.
            if (boomZombieList[i] != null && ZombieManager.Instance.zombieList.Contains(boomZombieList[i]))
                boomZombieList[i].TakeMassiveDamage(attackValue);
        }
    }

    //死亡第二语言
    protected override void TheSecondLanguageOfDeath()
    {
        // Boom clears isReady before calling Die, so only a mine that dies armed without having
        // detonated explodes here.
        if (isReady)
        {
            BoomZombie();
        }
    }

    protected override void ResetState()
    {
        base.ResetState();

        // 清空爆炸僵尸列表
        boomZombieList.Clear();
    }
}
