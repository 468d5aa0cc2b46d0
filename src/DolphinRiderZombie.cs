/*
 * Runs a water zombie that carries a dolphin: on land it sprints holding it, and on reaching a
 * pool cell it starts a dive and waits for EnterWater to be called back. In water it scans its row
 * for a plant to vault. Public callbacks (SwitchHandDophin, SwitchRideDophin, EnterWater,
 * JumpToTargetCell, EndJump, DashInWater, NormalMove) set and clear the shared flags isInWater,
 * isJumping, isInvincible, canEat and isHaveDolphin across an animation. Eating on land, a blocked
 * vault or a finished jump each drop the dolphin, spawning a StrandedDolphin obstacle or a
 * separate DolphinZombie; dying only hides it.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 海豚骑士僵尸
/// </summary>
public class DolphinRiderZombie : Zombie
{
    [Header("海豚骑士僵尸")]
    [Tooltip("是否持有海豚")]
    public bool isHaveDolphin = true;
    [Tooltip("手部")]
    public GameObject hand;
    [Tooltip("头部")]
    public GameObject head;
    [Tooltip("手持海豚")]
    public GameObject handDolphin;
    [Tooltip("骑乘海豚")]
    public GameObject rideDolphin;
    [Tooltip("水波遮罩")]
    public SpriteMask waterMask;
    [Tooltip("死亡遮罩")]
    public SpriteMask underWaterMask;
    [HideInInspector]
    public Plant jumpPlant;

    /// <summary>
    /// Despite the name, an absolute world X target: the vaulted plant's cell centre minus 0.8.
    /// Example: cell at x = 3.0 gives a target of 2.2, which JumpToTargetCell tweens to.
    /// </summary>
    private float jumpDistance = 0;

    #region 继承的接口
    public override ZombieType zombieType => ZombieType.海豚骑士僵尸;

    /// <summary>
    /// 是否是水路僵尸
    /// </summary>
    public override bool IsWaterZombie => true;

    public override float HPForLostHand => 320;
    public override float HPForLostHead => 160;

    /// <summary>
    /// Clears jump, invincibility and eat flags, then arms the dolphin. The order matters:
    /// GetDolphin shows both dolphin sprites and SwitchHandDophin then hides the ridden one.
    /// EnterLand then starts it on land with its shadow shown and both masks hidden.
    /// </summary>
    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);

        isInvincible = false;
        isJumping = false;
        canEat = true;
        jumpPlant = null;
        GetDolphin();
        SwitchHandDophin();
        EnterLand();

        AudioManager.Instance.PlayDolphinRideZombieAppearSfx();//播放生成声音
    }
    #endregion

    #region 重写的方法
    protected override void InitAnim()
    {
        base.InitAnim();

        // Starts the run animation at once; with InitMoveSpeed's top speed the rider sprints until
        // it dives.
        anim.SetTrigger("StartMoveTrig");
    }

    protected override void InitMoveSpeed()
    {
        // Replaces the base speed setup entirely with the fastest tier.
        SetHighestMoveSpeed();
    }

    protected override void TranslationToEatState()
    {
        base.TranslationToEatState();

        // Only on land does starting to eat drop the dolphin, as an obstacle in the rider's
        // current cell; in water this step does nothing.
        if (!isInWater && isHaveDolphin)
        {
            LostDolphin();

            CreateAStrandedDolphin();
        }
    }
    protected override void TranslationToDieState()
    {
        base.TranslationToDieState();

        // Death only hides the dolphin sprites; nothing is spawned.
        if (isHaveDolphin) LostDolphin();
    }

    protected override void MoveUpdate()
    {
        base.MoveUpdate();

        // Charmed riders never dive. With a dolphin only the dive trigger and invincibility are
        // set, and isInWater stays false until EnterWater is called back; without one it enters
        // the water at once.
        if (currentCell.cellType == CellType.池水 && !isInWater && !isBeCharm)
        {
            if (isHaveDolphin) ReadyToEnterWater();
            else EnterWater();
        }

        // Leaves the water on any non-pool cell, or when more than 2 units from the centre of
        // column 0 whatever that cell is. Example: column-0 centre x = -4, rider at x = -6.5, gap
        // 2.5 > 2, so EnterLand runs.
        if ((currentCell.cellType != CellType.池水 && isInWater) ||
            (currentCell.point.x == 0 && Mathf.Abs(transform.position.x - currentCell.position.x) > 2))
        {
            EnterLand();
        }
    }
    protected override void NormalMoveUpdate()
    {
        // In water with a dolphin and not mid-jump, this only decides whether to start a vault and
        // skips base walking.
        if (isHaveDolphin && isInWater && !isJumping)
        {
            if (PlantManager.Instance.plantList.Count == 0) return;

            // Looks for the closest plant in the rider's row within the forward and backward
            // detection ranges.
            Plant nearestPlant = PlantManager.Instance.GetCenterPlantByLineMinDistance(currentCell.point.y,
                transform.position, jumpDetectDistance, backDetectDistance);

            //判断前方没有植物返回
            if (nearestPlant == null) return;

            //判断是植物否可以跳跃
            if (nearestPlant.IsVeryShort) return;

            // Accepts plants up to jumpDetectDistance ahead (lower x) and backDetectDistance
            // behind. Example: rider x = 5, plant x = 4, jumpDetectDistance 1.5: gap 1 ≤ 1.5, so
            // it jumps.
            if (transform.position.x - nearestPlant.transform.position.x > jumpDetectDistance) return;

            if (transform.position.x - nearestPlant.transform.position.x < -backDetectDistance) return;

            StartJump(nearestPlant);
        }
        else
        {
            // With no dolphin, on land, or mid-jump, the base walking logic runs.
            base.NormalMoveUpdate();
        }
    }

    protected override void CharmMoveUpdate()
    {
        // A charmed rider still riding in water only checks whether it has left the map.
        if (isHaveDolphin && isInWater)
        {
            DieWhenOutMap();
        }
        else base.CharmMoveUpdate();
    }

    protected override void ShowHideSort()
    {
        base.ShowHideSort();

        // Turns every part back on, both dolphins and the water mask included, whatever
        // isHaveDolphin or isInWater say.
        head.SetActive(true);
        hand.SetActive(true);
        handDolphin.SetActive(true);
        rideDolphin.SetActive(true);
        waterMask.gameObject.SetActive(true);
    }
    protected override void HideHideSort()
    {
        base.HideHideSort();

        // Hides the ridden dolphin and both masks on top of what the base hides.
        rideDolphin.SetActive(false);
        waterMask.gameObject.SetActive(false);
        underWaterMask.gameObject.SetActive(false);
    }
    #endregion

    #region 动画事件
    /// <summary>
    /// 获得海豚
    /// </summary>
    private void GetDolphin()
    {
        // Shows both sprites; callers then keep one through SwitchHandDophin or SwitchRideDophin.
        isHaveDolphin = true;
        handDolphin.SetActive(true);
        rideDolphin.SetActive(true);
    }

    /// <summary>
    /// 丢失海豚
    /// </summary>
    private void LostDolphin()
    {
        isHaveDolphin = false;
        handDolphin.SetActive(false);
        rideDolphin.SetActive(false);
    }

    /// <summary>
    /// 切换手持海豚
    /// </summary>
    public void SwitchHandDophin()
    {
        // Always hides the ridden sprite and shows the held one only while the dolphin is kept, so
        // after LostDolphin both stay hidden.
        rideDolphin.SetActive(false);

        if (isHaveDolphin)
        {
            handDolphin.SetActive(true);
        }
    }

    /// <summary>
    /// 切换骑乘海豚
    /// </summary>
    public void SwitchRideDophin()
    {
        // Mirror of SwitchHandDophin: always hides the held sprite, shows the ridden one only
        // while the dolphin is kept.
        handDolphin.SetActive(false);

        if (isHaveDolphin)
        {
            rideDolphin.SetActive(true);
        }
    }

    /// <summary>
    /// 准备下水
    /// </summary>
    private void ReadyToEnterWater()
    {
        // Invincible and unable to eat during the dive; EnterWater clears invincibility, and
        // canEat stays false until CancelJump.
        anim.SetTrigger("DiveTrig");

        isInvincible = true;

        canEat = false;
    }

    /// <summary>
    /// 下水动画事件
    /// </summary>
    public void EnterWater()
    {
        isInWater = true;

        isInvincible = false;

        anim.SetBool("IsInWater", true);

        //显示水波遮罩
        waterMask.gameObject.SetActive(true);
        // Masks are sorted after activation to bracket this zombie's own sprites: front one above
        // its highest order, back one below its lowest. Example: sprites 310 to 320 give front 321
        // and back 309.
        waterMask.GetComponent<SpriteRenderer>().sortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.backSortingOrder = GetMinSrSortingOrder() - 1;

        //显示死亡遮罩
        underWaterMask.gameObject.SetActive(true);
        underWaterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        underWaterMask.backSortingOrder = GetMinSrSortingOrder() - 1;

        //关闭影子
        zombieShadow.SetActive(false);

        //生成入水粒子
        ParticleEft enterWaterEft = GameObject.Instantiate(GameManager.Instance.GameConf.zombieEnterWaterEft);
        enterWaterEft.InitParticleEft(waterMask.transform.position);
        // Puts the splash at the top of its row's 1000-wide band. Example: row y = 2 gives 5000 -
        // 2000 + 999 = 3999.
        enterWaterEft.InitSort(5000 - currentCell.point.y * 1000 + 999);

        AudioManager.Instance.PlayZombieEnterWaterSfx();
    }

    /// <summary>
    /// 上岸
    /// </summary>
    public void EnterLand()
    {
        // Also run from InitZombie, so it only resets water state and visuals and leaves
        // isInvincible and canEat alone.
        isInWater = false;

        anim.SetBool("IsInWater", false);

        //关闭水波遮罩
        waterMask.gameObject.SetActive(false);

        //关闭死亡遮罩
        underWaterMask.gameObject.SetActive(false);

        //显示影子
        zombieShadow.SetActive(true);
    }


    /// <summary>
    /// 跳跃到泳池上来
    /// </summary>
    public void JumpToWater()
    {
        isJumping = true;
        // Moves 1.2 units to lower x over 1.25 s; isJumping stays true until the tween completes,
        // so NormalMoveUpdate starts no vault meanwhile.
        transform.DOMoveX(transform.position.x - 1.2f, 1.25f).SetEase(Ease.InOutSine).OnComplete(() => isJumping = false);
    }
    public override void TransToSmallBody()
    {
        base.TransToSmallBody();

        // Moves both masks to fixed heights shifted by smallBodyAnimOffset so the waterline
        // follows the shrunken body.
        waterMask.transform.localPosition = new Vector3(waterMask.transform.localPosition.x, -0.65f + smallBodyAnimOffset);
        underWaterMask.transform.localPosition = new Vector3(underWaterMask.transform.localPosition.x, -2.25f + smallBodyAnimOffset);
    }

    //开始跳跃
    private void StartJump(Plant _nearestPlant)
    {
        // Stops the rider and makes it invincible; the flags stay set until either
        // JumpToTargetCell's blocked branch or EndJump runs CancelJump.
        anim.SetTrigger("JumpTrig");
        isInvincible = true;
        isJumping = true;
        SetStopMove();
        jumpPlant = _nearestPlant;
        jumpDistance = jumpPlant.currentCell.position.x - 0.8f;
    }


    /// <summary>
    /// 跳跃到目标土地
    /// </summary>
    public void JumpToTargetCell()
    {
        // Vault fails only if the plant is still there, active and not jumpable: the dolphin is
        // lost, the rider goes back to normal speed and swim-move, dizziness shows at its head and
        // it shifts 1 unit to lower x. The new DolphinZombie then spawns at the shifted position,
        // facing front.
        if (jumpPlant != null && jumpPlant.gameObject.activeSelf && !jumpPlant.CanBeJump)
        {
            CancelJump();

            //设置正常移动速度
            SetNormalMoveSpeed();

            //变为移动状态
            TranslationToMoveState();

            anim.Play("水中移动动画");

            ParticleEft vertigoParticleEft = GameObject.Instantiate(GameManager.Instance.GameConf.vertigoParticleEft);
            vertigoParticleEft.InitParticleEft(head.transform.position);
            transform.position -= new Vector3(1, 0);

            CreateADolphinZombie();

            AudioManager.Instance.PlayClipSfx();
        }
        else
        {
            // Plant gone, inactive or jumpable: glide to the stored target X over 0.5 s.
            transform.DOMoveX(jumpDistance, 0.5f).SetEase(Ease.InQuad);

            AudioManager.Instance.PlayDolphinRideZombieJumpSfx();
        }
    }

    /// <summary>
    /// 结束跳跃
    /// </summary>
    public void EndJump()
    {
        // A finished jump ends like a blocked one, but the spawned DolphinZombie is turned to face
        // back.
        CancelJump();

        DolphinZombie dolphinZombie = PoolManager.Instance.GetObj(GameManager.Instance.ZombieConf.dolphinZombie).GetComponent<DolphinZombie>();
        // Takes its order number from ZombieManager's current counter.
        dolphinZombie.InitZombie(currentCell.point.y, ZombieManager.Instance.CurrentOrderNum, transform.position);
        dolphinZombie.FaceBack();

        AudioManager.Instance.PlayZombieEnterWaterSfx();
    }
    private void CancelJump()
    {
        // Shared exit from both vault outcomes; it restores the eating that ReadyToEnterWater
        // turned off.
        isInvincible = false;
        isJumping = false;

        canEat = true;

        //丢失海豚
        LostDolphin();
    }

    /// <summary>
    /// 在水中冲刺
    /// </summary>
    public void DashInWater()
    {
        // Runs EnterWater only if not already in water, so the splash and sound aren't played
        // twice.
        if (!isInWater) EnterWater();

        SetStartMove();
    }


    /// <summary>
    /// 正常移动
    /// </summary>
    public void NormalMove()
    {
        // Drops from the top speed set in InitMoveSpeed to the normal tier.
        SetNormalMoveSpeed();
    }


    private void CreateADolphinZombie()
    {
        DolphinZombie dolphinZombie = PoolManager.Instance.GetObj(GameManager.Instance.ZombieConf.dolphinZombie).GetComponent<DolphinZombie>();
        // The new zombie's own InitZombie faces it front and puts it in water.
        dolphinZombie.InitZombie(currentCell.point.y, ZombieManager.Instance.CurrentOrderNum, transform.position);
    }
    private void CreateAStrandedDolphin()
    {
        StrandedDolphin strandedDolphin = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.strandedDolphin).GetComponent<StrandedDolphin>();
        // The obstacle is placed on the rider's current cell.
        strandedDolphin.InitZombieObstacle(currentCell);
    }

    /// <summary>
    /// 动画事件，当僵尸啃到植物时出现海豚
    /// </summary>
    /// <param name="_eatPlant"></param>
    protected override void EatPlantEvent(Plant _eatPlant)
    {
        base.EatPlantEvent(_eatPlant);

        // The dolphin is released only when this bite killed the plant and the rider still has it;
        // a surviving plant gives nothing.
        if (_eatPlant != null && _eatPlant.currentHP <= 0 && isHaveDolphin)
        {
            // The released dolphin is a swimming zombie in water and a stranded obstacle on land.
            if (isInWater) CreateADolphinZombie();
            else CreateAStrandedDolphin();
        }
    }
    #endregion

    #region 生成僵尸位
    protected override void CreateFallHand()
    {
        base.CreateFallHand();

        // Only a full-size rider on land drops a hand prop; in water or small the hand just
        // disappears.
        if (!isInWater && !isSmall)
        {
            ZombiePart fallHandPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.dolphinRiderZombieHand);
            fallHandPart.InitZombiePart(hand.transform.position);
        }
        hand.SetActive(false);

        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    protected override void CreateFallHead()
    {
        base.CreateFallHead();

        head.SetActive(false);

        // Small bodies drop no head; otherwise the water or land head prop is chosen, each with
        // its own init call.
        if (!isSmall)
        {
            if (isInWater)
            {
                ZombiePart fallHeadPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.waterDolphinRiderZombiehead);
                fallHeadPart.InitWaterZombiePart(head.transform.position);
            }
            else
            {
                ZombiePart fallHeadPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.dolphinRiderZombieHead);
                fallHeadPart.InitZombiePart(head.transform.position);
            }
        }

        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    #endregion

}
