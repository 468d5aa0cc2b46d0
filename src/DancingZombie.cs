/*
 * The dancing leader, which summons up to four BackUpDancerZombies around itself and drives them
 * in step. It moves at top speed until it detects a plant in its row. It then makes a first call,
 * turns on its lighting and starts a repeating timer, which sets the call animation whenever a
 * backup slot is empty. EnterCallState, EnterMoveState and EnterStepState stop or move the leader
 * and pass the same state to every linked dancer. Charm and reset break every link and empty all
 * the slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class DancingZombie : Zombie
{
    [Header("舞王僵尸")]
    [Tooltip("头部部分")]
    public GameObject[] headPart;
    [Tooltip("手臂部分")]
    public GameObject[] handPart;
    [Tooltip("舞王帽子")]
    public ZombieHelmetArmor dancinghead;

    [Tooltip("召唤时间间隔")]
    public float callTime;
    [Tooltip("召唤时间间隔计时器")]
    public float callTimer;
    [Tooltip("第一次召唤时间召唤时间间隔")]
    public float firstCallTime;
    [Tooltip("舞伴僵尸列表")]
    public List<BackUpDancerZombie> backZombieList = new List<BackUpDancerZombie>();
    [Tooltip("灯光特效")]
    public GameObject lightingEft;
    public override ZombieType zombieType => ZombieType.舞王僵尸;
    public override float HPForLostHand => 320f;
    public override float HPForLostHead => 160f;
    /// <summary>
    /// Stays true until the first summon. While it is set, normal movement is replaced by plant
    /// detection.
    /// </summary>
    private bool isFirstCall = true;

    protected override void MoveUpdate()
    {
        base.MoveUpdate();
        CallTimerUpdate();
    }
    protected override void EatUpdate()
    {
        base.EatUpdate();
        CallTimerUpdate();
    }

    public override int HelmetArmorHP => dancinghead.currentArmorHP;

    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);
        isFirstCall = true;
        lightingEft.SetActive(false);
        callTimer = firstCallTime;
        // Slots are set to null rather than removed, so the list keeps its length and all four
        // slots read as free.
        for (int i = 0; i < backZombieList.Count; i++)
        {
            backZombieList[i] = null;
        }
    }

    //初始化身体部分
    protected override void InitZombiePart()
    {
        base.InitZombiePart();
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(true);
        }
        for (int i = 0; i < handPart.Length; i++)
        {
            handPart[i].SetActive(true);
        }
    }
    protected override void InitAnim()
    {
        defaultAnimSpeed = 1f;
        anim.speed = defaultAnimSpeed;
        anim.SetTrigger("StartMoveTrig");
        anim.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    //初始化移速
    protected override void InitMoveSpeed()
    {
        SetHighestMoveSpeed();
    }

    protected override void InitArmor()
    {
        dancinghead.gameObject.SetActive(true);
        dancinghead.InitArmor();
        isHaveHelmetArmor = true;
        bulletHitSfxType = BulletHitSfxType.塑料打击音效;
    }

    public override void TransToSmallBody()
    {
        base.TransToSmallBody();
        dancinghead.SetSmallArmorHP(judgeHPMultiple);
    }

    //当失去当前生命值时
    protected override void LostCurrentHP(int _damage)
    {
        if (isHaveHelmetArmor == true && dancinghead.currentArmorHP > 0)
        {
            if (_damage >= dancinghead.currentArmorHP)
            {
                currentHP -= (_damage - dancinghead.currentArmorHP);
            }
            dancinghead.TakeDamage(_damage);
            if (dancinghead.currentArmorHP <= 0)
            {
                if (!isSmall)
                {
                    ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.fallDancinghead);
                    zb.InitZombiePart(dancinghead.transform.position);
                }
                isHaveHelmetArmor = false;
                dancinghead.gameObject.SetActive(false);
                bulletHitSfxType = BulletHitSfxType.基础打击音效;
            }
        }
        else
        {
            currentHP -= _damage;
        }
    }
    //创造掉落的手
    protected override void CreateFallHand()
    {
        if (!isSmall)
        {
            ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.dancingZombieHand);
            zb.InitZombiePart(handPart[0].transform.position);
        }
        for (int i = 0; i < handPart.Length; i++)
        {
            handPart[i].SetActive(false);
        }

        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    //创造掉落的头
    protected override void CreateFallHead()
    {
        if (!isSmall)
        {
            ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.dancingZombieHead);
            zb.InitZombiePart(headPart[0].transform.position);
        }
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(false);
        }
        AudioManager.Instance.PlayZombieLostPartSfx();
    }


    //转变为魅惑状态
    public override void TranslationToCharmState()
    {
        base.TranslationToCharmState();
        CancelLinkWhitBack();
    }

    //重置状态
    protected override void ResetState()
    {
        base.ResetState();
        CancelLinkWhitBack();
    }

    #region 僵尸的能力-召唤

    protected override void NormalMoveUpdate()
    {
        if (isFirstCall)
        {
            // Until a plant is detected within range on its row, the leader returns here each
            // frame. It keeps its initial top speed and skips base movement.
            if (PlantManager.Instance.plantList.Count == 0) return;
            Plant plant = PlantManager.Instance.GetPlantByLineMinDistance(currentCell.point.y, transform.position, jumpDetectDistance, backDetectDistance);
            if (plant == null) return;
            FirstCall();

        }
        else
            base.NormalMoveUpdate();
    }
    void CallTimerUpdate()
    {
        callTimer -= Time.deltaTime;
        // The timer keeps counting below zero while every slot is full. The next call therefore
        // triggers as soon as a dancer dies or unlinks.
        if (callTimer <= 0 && CanCallZombie())
        {
            callTimer = callTime;
            anim.SetBool("IsCall", true);
            if (isFirstCall)
            {
                FirstCall();
            }

        }
        // After the first call, the dance music sound is requested every frame unless sound
        // effects are paused.
        if (isFirstCall == false && AudioManager.Instance.isPauseSfx == false)
        {
            AudioManager.Instance.PlayDancingZombieBgmSfx();
        }
    }

    //召唤僵尸
    public void CallZombie()
    {
        if (isDying == true) return;
        // Slots 0 and 1 spawn 1.75 units to the left and right in the leader's own row.
        if (backZombieList[0] == null)
            CallAZombie(currentCell.point.y, new Vector3(-1.75f, 0f), 0);
        if (backZombieList[1] == null)
            CallAZombie(currentCell.point.y, new Vector3(1.75f, 0f), 1);
        if (backZombieList[2] == null && CellManager.Instance.line > 1)
        {
            // On the last row, or when row y+1 is water, slot 2 falls back to row y-1. It is
            // shifted right by 1.75 so it does not share slot 3's spot there.
            if (currentCell.point.y == CellManager.Instance.line - 1 || CellManager.Instance.isLineWater(currentCell.point.y + 1))
            {
                CallAZombie(currentCell.point.y - 1, new Vector3(1.75f, 0), 2);
            }
            else
                CallAZombie(currentCell.point.y + 1, Vector3.zero, 2);
        }
        if (backZombieList[3] == null && CellManager.Instance.line > 1)
        {
            // Mirror of slot 2. For example, with two rows and the leader on row 0, slot 2 spawns
            // in row 1 at no offset and slot 3 also spawns in row 1, shifted right by 1.75.
            if (currentCell.point.y == 0 || CellManager.Instance.isLineWater(currentCell.point.y - 1))
            {
                CallAZombie(currentCell.point.y + 1, new Vector3(1.75f, 0), 3);
            }
            else
                CallAZombie(currentCell.point.y - 1, Vector3.zero, 3);
        }
    }


    //召唤一个僵尸
    void CallAZombie(int _lineNum, Vector3 _offsetPos, int _index)
    {
        // Rows listed in waterLineList get no dancer. That slot stays null, so a later call tries
        // again.
        if (CellManager.Instance.isContainWater == true)
        {
            bool isConCall = true;
            for (int i = 0; i < CellManager.Instance.waterLineList.Count; i++)
            {
                if (_lineNum == CellManager.Instance.waterLineList[i])
                {
                    isConCall = false;
                }
            }
            if (isConCall == false)
                return;
        }
        BackUpDancerZombie zb = PoolManager.Instance.GetObj(GameManager.Instance.ZombieConf.backUpDancerZombie).GetComponent<BackUpDancerZombie>();
        // InitZombie runs first, then InitZombieByCall starts the rise and links the dancer. The
        // slot is filled only after both have run.
        zb.InitZombie(_lineNum, ZombieManager.Instance.CurrentOrderNum, transform.position + _offsetPos);
        zb.InitZombieByCall(this);
        backZombieList[_index] = zb;
        // A charmed leader produces charmed dancers. Because the leader is charmed, those dancers
        // keep their link.
        if (isBeCharm)
        {
            zb.TranslationToCharmState();
        }
    }

    //是否可以召唤僵尸
    bool CanCallZombie()
    {
        bool isSpace = false;
        for (int i = 0; i < backZombieList.Count; i++)
        {
            if (backZombieList[i] == null)
            {
                isSpace = true;
            }
        }
        return isSpace;
    }

    //第一次召唤
    void FirstCall()
    {
        isFirstCall = false;
        callTimer = callTime;
        // Only the animation flag and the lighting change here; the dancers themselves are created
        // by CallZombie.
        anim.SetBool("IsCall", true);
        lightingEft.SetActive(true);
    }

    //进入召唤状态
    public void EnterCallState()
    {
        // The leader stops, and every linked dancer freezes while the call animation plays.
        SetStopMove();
        SetBackWait();
    }
    //进入移动状态
    public void EnterMoveState()
    {
        SetMoveSpeedValue(currentSpeed);
        SetMoveTogether();
    }
    //进入前进状态
    public void EnterStepState()
    {
        SetStopMove();
        SetStepTogether();
    }
    //退出召唤状态
    public void ExitCallState()
    {
        anim.SetBool("IsCall", false);
    }
    //一起前进
    float currentSpeed = 0.6f;
    public void SetStepTogether()
    {
        for (int i = 0; i < backZombieList.Count; i++)
        {
            if (backZombieList[i] != null)
            {
                backZombieList[i].canMove = false;
                backZombieList[i].EnterStep();
            }
        }
    }

    //一起移动
    public void SetMoveTogether()
    {
        for (int i = 0; i < backZombieList.Count; i++)
        {
            if (backZombieList[i] != null)
            {
                // canMove is set before EnterMove because EnterMove reads it to decide whether to
                // apply the shared speed.
                backZombieList[i].canMove = true;
                backZombieList[i].EnterMove();
            }
        }
    }

    //都停止移动
    public void SetBackWait()
    {
        for (int i = 0; i < backZombieList.Count; i++)
        {
            if (backZombieList[i] != null)
            {
                backZombieList[i].canMove = false;
                backZombieList[i].EnterWait();
            }
        }
    }

    //取消与舞伴一起僵尸的链接
    public void CancelLinkWhitBack()
    {
        for (int i = 0; i < backZombieList.Count; i++)
        {
            if (backZombieList[i] != null)
            {
                // CancelLinkWithDancing already sets this slot to null when it finds the dancer in
                // the list; the explicit null here clears the same slot again.
                backZombieList[i].CancelLinkWithDancing();
                backZombieList[i] = null;
            }
        }
    }
    #endregion
}
