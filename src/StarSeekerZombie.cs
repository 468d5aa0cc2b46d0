/*
 * A zombie that carries a newspaper shield with its own HP. Each frame, Update checks whether that
 * HP has reached zero; if so, the zombie drops the shield, shows a fragment effect and stops
 * moving. SetRunSpeed raises its speed, switches to the angry head and doubles its attack. The
 * isAngry flag decides which head position a dropped head starts from. When it dies, it leaves a
 * star light bag in its cell unless an obstacle was already born there.
 */
using UnityEngine;

public class StarSeekerZombie : Zombie
{
    [Header("寻星者僵尸")]

    #region 域
    [Tooltip("寻星报纸")]
    public ZombieShieldArmor newspaper;

    /// <summary>
    /// 是否发怒
    /// </summary>
    private bool isAngry = false;

    /// <summary>
    /// Index 0 is the calm head and index 1 the angry head, so the array needs at least two
    /// entries.
    /// </summary>
    [Tooltip("头部部分")]
    public GameObject[] headPart;
    [Tooltip("前手小臂")]
    public GameObject frontForearm;
    [Tooltip("前手")]
    public GameObject frontHand;
    #endregion

    #region 属性
    /// <summary>
    /// 僵尸种类
    /// </summary>
    public override ZombieType zombieType => ZombieType.寻星者僵尸;

    /// <summary>
    /// 盾牌甲
    /// </summary>
    public override ZombieShieldArmor shieldArmor => newspaper;

    /// <summary>
    /// 盾牌甲血量
    /// </summary>
    public override int ShieldArmorHP => newspaper.currentArmorHP;
    #endregion

    #region 方法
    protected override void Start()
    {
        base.Start();
        // The angry head stays hidden until SetRunSpeed shows it.
        headPart[1].SetActive(false);
    }
    protected override void Update()
    {
        base.Update();


        // Losing the shield clears isHaveShieldArmor, so this block runs only once even though the
        // HP stays at or below zero.
        if (newspaper.currentArmorHP <= 0 && isHaveShieldArmor == true)
        {
            LostShieldAromr();

            // Small zombies skip the fragment effect but still play the crush sound.
            if (!isSmall)
            {
                ParticleEft particleEft = Instantiate(GameManager.Instance.GameConf.starNewspaperFragment);
                particleEft.InitParticleEft(newspaper.transform.position);
            }

            AudioManager.Instance.PlayNewspaperCrushSfx();
        }
    }

    // 初始化僵尸
    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);

        // Resets the flag so a re-initialised zombie starts calm and later drops its head from the
        // calm position.
        isAngry = false;
    }

    /// <summary>
    /// 初始化僵尸部位。
    /// </summary>
    protected override void InitZombiePart()
    {
        base.InitZombiePart();

        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(true);
        }

        // Every part is shown first and then the angry head is hidden, which leaves only the calm
        // head visible.
        headPart[1].SetActive(false);

        frontForearm.SetActive(true);
        frontHand.SetActive(true);
    }

    // 初始化动画
    protected override void InitAnim()
    {
        base.InitAnim();
        anim.SetTrigger("StartMoveTrig");
    }
    /// <summary>
    /// 初始化盾牌甲。
    /// </summary>
    protected override void InitArmor()
    {
        // Replaces the base armor setup rather than extending it, and marks the shield as held.
        newspaper.gameObject.SetActive(true);

        newspaper.InitArmor();
        isHaveShieldArmor = true;
    }

    // 转为小僵尸身体
    public override void TransToSmallBody()
    {
        base.TransToSmallBody();
        // Scales the newspaper's HP with the same multiple the small body uses.
        newspaper.SetSmallArmorHP(judgeHPMultiple);
    }
    // 是否可以放寻星袋
    private bool CanPlaceStarLightBag()
    {
        bool canPlace = true;
        // If any obstacle was born in the current cell, no bag is placed; an empty list allows
        // placement.
        for (int i = 0; i < ToolManager.Instance.zombieObstacleList.Count; i++)
        {
            if (ToolManager.Instance.zombieObstacleList[i].bornCell == currentCell)
            {
                canPlace = false;
                break;
            }
        }
        return canPlace;
    }
    #region Zombie类
    // 转为死亡状态
    protected override void TranslationToDieState()
    {
        base.TranslationToDieState();

        // A falling newspaper is spawned only if the zombie still held its shield when it died.
        if (isHaveShieldArmor)
        {
            ZombiePart newspaperPart = Instantiate(GameManager.Instance.ZombieConf.fallNewspaper);
            newspaperPart.InitZombiePart(newspaper.transform.position);
            newspaper.gameObject.SetActive(false);
        }
    }

    public override void TranslationToCharmState()
    {
        base.TranslationToCharmState();

        if(isHaveShieldArmor == true)
        {
            newspaper.TurnToCharm();
        }
    }

    // 创建僵尸手
    protected override void CreateFallHand()
    {
        if (!isSmall)
        {
            ZombiePart starSeekerZombieHand = Instantiate(GameManager.Instance.ZombieConf.starSeekerZombieHand);
            starSeekerZombieHand.InitZombiePart(frontForearm.transform.position);
        }

        frontHand.SetActive(false);
        frontForearm.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    // 创建僵尸头
    protected override void CreateFallHead()
    {
        if (!isSmall)
        {
            ZombiePart starSeekerZombieHead = Instantiate(GameManager.Instance.ZombieConf.starSeekerZombieHead);
            // After SetRunSpeed, the dropped head starts at the angry head's position.
            if (!isAngry)
                starSeekerZombieHead.InitZombiePart(headPart[0].transform.position);
            else
                starSeekerZombieHead.InitZombiePart(headPart[1].transform.position);
        }

        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(false);
        }

        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    #endregion Zombie类

    /// <summary>
    /// 设置跑步速度
    /// </summary>
    public void SetRunSpeed()
    {
        SetHighestMoveSpeed();

        isAngry = true;

        headPart[0].SetActive(false);
        // A zombie that has already lost its head gets no angry head.
        if (isHaveHead == true)
            headPart[1].SetActive(true);


        // With attackValue 20 and attackTime 2, these become 40 and 1, giving twice the damage at
        // twice the rate; each extra call compounds this.
        attackValue *= 2;
        attackTime /= 2;

        changeAttackValue = attackValue;
        changeAttackDuration = attackTime;
        AudioManager.Instance.PlayNewsZombieAngrySfx();
    }


    #region Zombie类
    // 死亡时的语言～～～
    protected override void TheLanguageOfDeath()
    {
        // This check uses the stored currentCell, before it is worked out again below.
        if (CanPlaceStarLightBag())
        {
            // The cell is worked out again from the zombie's current position, and the bag is
            // taken from the pool only when there is a cell to place it in.
            currentCell = CellManager.Instance.GetCellByWorldPos(transform.position);

            // 初始化
            if (currentCell != null)
            {
                StarLightBag starLightBag = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.starLightBag).GetComponent<StarLightBag>();
                starLightBag.InitZombieObstacle(currentCell);
            }
        }
    }

    /// <summary>
    /// 丢失盾牌甲
    /// </summary>
    public override void LostShieldAromr()
    {
        base.LostShieldAromr();

        isHaveShieldArmor = false;
        newspaper.gameObject.SetActive(false);
        anim.SetTrigger("ShockTrig");
        // Stops the zombie while the shock animation plays after the shield is lost.
        moveSpeed = 0;
    }
    #endregion Zombie类

    #endregion
}
