/*
 * A pool zombie that swims through its lane. MoveUpdate watches the cell under it: on pool water
 * it fires the dive trigger and turns invincible, and EnterWater then sets the water flags, shows
 * the two masks, hides the shadow and drops to normal speed. Leaving the pool, or straying more
 * than 2 units from its cell in column 0, sends it through EnterLand. While swimming, DoUnderWater
 * hides it from eating and DoFloatWater brings it back up with a random item. isInWater is the
 * flag both checks read, and it is set only by EnterWater and cleared only by EnterLand.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 潜水僵尸
/// </summary>
public class SnorkelZombie : Zombie
{
    [Header("潜水僵尸")]

    #region 域
    [Tooltip("头")]
    public GameObject head;
    [Tooltip("手")]
    public GameObject hand;

    [Tooltip("水波遮罩")]
    public SpriteMask waterMask;
    [Tooltip("死亡遮罩")]
    public SpriteMask underWaterMask;
    #endregion

    #region 属性
    /// <summary>
    /// 僵尸种类
    /// </summary>
    public override ZombieType zombieType => ZombieType.潜水僵尸;

    /// <summary>
    /// 是否是水中僵尸
    /// </summary>
    public override bool IsWaterZombie => true;

    /// <summary>
    /// 失去手的血量
    /// </summary>
    public override float HPForLostHand => 320;
    /// <summary>
    /// 失去头的血量
    /// </summary>
    public override float HPForLostHead => 160;
    #endregion

    #region 方法

    // 初始化僵尸
    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);

        // It can be eaten from the start because it spawns walking on land.
        isReadyToEat = true;

        // Hides the masks and shows the shadow, so the zombie never starts in a half-swimming
        // state.
        EnterLand();
    }

    // 初始化动画
    protected override void InitAnim()
    {
        base.InitAnim();
        anim.SetTrigger("StartMoveTrig");
    }

    /// <summary>
    /// 初始化移动速度
    /// </summary>
    protected override void InitMoveSpeed() => SetHighMoveSpeed();


    /// <summary>
    /// 移动
    /// </summary>
    protected override void MoveUpdate()
    {
        // The condition below groups as (left the pool while in water) or (in column 0 and more
        // than 2 units from the cell centre).
        base.MoveUpdate();

        // 如果当前单元格为池水，并且不在水中
        if (currentCell.cellType == CellType.池水 && !isInWater && !isBeCharm)
        {
            // Until EnterWater sets isInWater, this runs every frame during the dive. SetTrigger
            // does not restart a state that is already playing, so the dive is not reset each
            // frame.
            ReadyToEnterWater();
        }

        // 如果在水中并且当前单元格不为池水，或者位于第一列且偏离单元格过远
        if ((currentCell.cellType != CellType.池水 && isInWater) || (currentCell.point.x == 0) && Mathf.Abs(transform.position.x - currentCell.position.x) > 2)
        {
            EnterLand();
        }
    }

    /// <summary>
    /// 显示僵尸的部位排序。
    /// </summary>
    protected override void ShowHideSort()
    {
        // Head and hand are turned back on along with the other parts.
        base.ShowHideSort();
        head.SetActive(true);
        hand.SetActive(true);
    }
    /// <summary>
    /// 隐藏僵尸部位排序。
    /// </summary>
    protected override void HideHideSort()
    {
        base.HideHideSort();
        waterMask.gameObject.SetActive(false);
        underWaterMask.gameObject.SetActive(false);
    }

    // 创建僵尸手
    protected override void CreateFallHand()
    {
        // The hand is only hidden; unlike the head, no falling piece is made.
        hand.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    // 创建僵尸头
    protected override void CreateFallHead()
    {
        // Small zombies drop no head piece. A zombie in water drops the water version of the head.
        if (!isSmall)
        {
            if (isInWater)
            {
                ZombiePart zombiePart = Instantiate(GameManager.Instance.ZombieConf.waterSnorkelthead);
                zombiePart.InitWaterZombiePart(head.transform.position);
            }
            else
            {
                ZombiePart zombiePart = Instantiate(GameManager.Instance.ZombieConf.snorkelZombieHead);
                zombiePart.InitZombiePart(head.transform.position);
            }
        }

        head.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    // 准备进入水中
    private void ReadyToEnterWater()
    {
        anim.SetTrigger("DiveTrig");
        // It cannot be hit during the dive; EnterWater turns this off again.
        isInvincible = true;
    }

    /// <summary>
    /// 进入水中
    /// </summary>
    public void EnterWater()
    {
        isInWater = true;
        isUnderWater = true;
        isReadyToEat = false;
        isInvincible = false;
        anim.SetBool("IsInWater", true);


        //激活水波遮罩。
        waterMask.gameObject.SetActive(true);
        // The front order sits one above the zombie's highest renderer and the back order one
        // below its lowest, so each mask covers every part of the zombie.
        waterMask.GetComponent<SpriteRenderer>().sortingOrder = waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.backSortingOrder = GetMinSrSortingOrder() - 1;


        //激活水下遮罩。
        underWaterMask.gameObject.SetActive(true);
        underWaterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        underWaterMask.backSortingOrder = GetMinSrSortingOrder() - 1;


        zombieShadow.SetActive(false);

        ParticleEft particleEft = Instantiate(GameManager.Instance.GameConf.zombieEnterWaterEft);
        particleEft.InitParticleEft(waterMask.transform.position);
        // The splash goes at the top of its row's band. For row 2 this gives 5000 - 2000 + 999 =
        // 3999.
        particleEft.InitSort(5000 - (currentCell.point.y * 1000) + 999);

        // The higher walking speed from InitMoveSpeed applies only on land.
        SetNormalMoveSpeed();

        AudioManager.Instance.PlayZombieEnterWaterSfx();
    }
    /// <summary>
    /// 进入陆地
    /// </summary>
    public void EnterLand()
    {
        isInWater = false;
        // Turning the bool false sends the Animator to its resting state, out of the swimming
        // clip.
        anim.SetBool("IsInWater", false);


        waterMask.gameObject.SetActive(false);
        underWaterMask.gameObject.SetActive(false);
        zombieShadow.SetActive(true);
    }


    /// <summary>
    /// 跳到水里
    /// </summary>
    public void JumpToWater()
    {
        isJumping = true;
        // Slides 1.2 units left over 1.25 s; isJumping stays true until the tween finishes.
        transform.DOMoveX(transform.position.x - 1.2f, 1.25f).SetEase(Ease.InOutSine).OnComplete(() => isJumping = false);
    }

    /// <summary>
    /// 执行潜水
    /// </summary>
    public void DoUnderWater()
    {
        isUnderWater = true;
        // A submerged zombie cannot be eaten; DoFloatWater sets this back.
        isReadyToEat = false;
    }
    /// <summary>
    /// 执行浮水
    /// </summary>
    public void DoFloatWater()
    {
        isUnderWater = false;
        isReadyToEat = true;
        // Surfacing is the only point where an item comes up.
        BringSthFromWater();
    }


    // 重置状态
    protected override void ResetState()
    {
        base.ResetState();
        // Clears the underwater and invincible flags, which base.ResetState does not know about.
        isUnderWater = false;
        isInvincible = false;
    }

    // 转为小僵尸身体
    public override void TransToSmallBody()
    {
        base.TransToSmallBody();

        // The masks move down with the smaller body, keeping their base heights of -0.65 and
        // -2.25.
        waterMask.transform.localPosition = new Vector3(waterMask.transform.localPosition.x, -0.65f + smallBodyAnimOffset);
        underWaterMask.transform.localPosition = new Vector3(underWaterMask.transform.localPosition.x, -2.25f + smallBodyAnimOffset);


    }

    #region 从水下带出物品。
    // 从水里带出物品
    private void BringSthFromWater()
    {
        // Only a zombie with its head brings an item.
        if (isHaveHead == false) return;

        // A value from 0 to 99 picks the item: 60% football (0–59), 30% trophy (60–89), 10% joker
        // box (90–99).
        int value = Random.Range(0, 100);
        if (value >= 0 && value < 60)
            BringFootballBullet();
        else if (value >= 60 && value < 90)
            BringZombieTrophy();
        else
            BringMiniJokerBox();

        AudioManager.Instance.PlayGetRewardSfx();
    }
    private void BringFootballBullet()
    {
        FootballBulletEft footballBulletEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.footballBulletEft).GetComponent<FootballBulletEft>();
        footballBulletEft.InitEft(transform.position);

        // The football flies one second after the effect appears, from wherever the zombie is
        // then.
        StartCoroutine(CreateFootballBullet());
    }
    private IEnumerator CreateFootballBullet()
    {
        yield return new WaitForSeconds(1);
        FootballBullet footballBullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.footballBullet).GetComponent<FootballBullet>();
        footballBullet.InitFootballBullet(40, transform.position, 3, Vector3.left);
    }

    private void BringZombieTrophy()
    {
        ZombieTrophy zombieTrophy = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.zombieTrophyEft).GetComponent<ZombieTrophy>();
        zombieTrophy.InitEft(transform.position);

        // The trophy calls three more water zombies into this zombie's row.
        ZombieManager.Instance.CreateThreeWaterZombie(currentCell.point.y);
    }
    private void BringMiniJokerBox()
    {
        MiniJokerBox miniJokerBox = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.miniJokerBoxEft).GetComponent<MiniJokerBox>();
        miniJokerBox.InitEft(transform.position);

        StartCoroutine(MiniJokerBoxBoom());
    }
    private IEnumerator MiniJokerBoxBoom()
    {
        yield return new WaitForSeconds(1);

        // Plants are gathered first, so the scan is finished before any damage is dealt.
        List<Plant> boomPlantList = new List<Plant>();
        for (int i = 0; i < PlantManager.Instance.plantList.Count; i++)
        {
            // It hits only plants in the same row and within 1.5 units horizontally.
            if (PlantManager.Instance.plantList[i].currentCell.point.y == this.currentCell.point.y && Mathf.Abs(PlantManager.Instance.plantList[i].transform.position.x - this.transform.position.x) < 1.5f)
            {
                boomPlantList.Add(PlantManager.Instance.plantList[i]);
            }
        }
        for (int i = 0; i < boomPlantList.Count; i++)
        {
            boomPlantList[i].TakeDamage(4000);
        }

        ParticleEft bigAirMass = Instantiate(GameManager.Instance.GameConf.jokerBoxBoomBigEft);
        bigAirMass.InitParticleEft(transform.position);
        bigAirMass.transform.localScale = Vector3.one * 0.6f;
        ParticleEft smallAirMass = Instantiate(GameManager.Instance.GameConf.jokerBoxBoomSmallEft);
        smallAirMass.InitParticleEft(transform.position);
        smallAirMass.transform.localScale = Vector3.one * 0.6f;
        // The box takes the zombie with it: after the blast it returns to the pool.
        PushSelfToPool();

        AudioManager.Instance.PlayCarBoomSfx();
    }
    #endregion 从水下带出物品。
    #endregion
}
