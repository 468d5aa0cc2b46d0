/*
 * Runs an armored fast zombie with a football. A helmet soaks up damage before the body, and the
 * first time it starts eating it throws the football as a leftward bullet. ChangeHandWhenMove
 * switches its arms between walking and eating poses. Losing the hand, head or helmet spawns a
 * falling prop unless the body is small.
 */
using DG.Tweening;
using UnityEngine;

public class FootballZombie : Zombie
{
    [Header("橄榄球僵尸")]
    public ZombieHelmetArmor footballHead;

    [Tooltip("头部部分")]
    public GameObject[] headPart;
    [Tooltip("前手小臂")]
    public GameObject frontForearm;
    [Tooltip("前手")]
    public GameObject frontHand;
    [Tooltip("啃咬前手")]
    public GameObject frontHandWhenEat;
    [Tooltip("后手")]
    public GameObject backHand;
    [Tooltip("啃咬后手")]
    public GameObject backHandWhenEat;

    /// <summary>
    /// Set again on every InitZombie and cleared on the first eat, so one throw per spawn.
    /// </summary>
    public bool isHaveFootball = true;
    [Tooltip("橄榄球")]
    public GameObject football;
    [Tooltip("橄榄球子弹伤害")]
    public int footballBulletAttackValue = 40;
    [Tooltip("橄榄球子弹射速")]
    public int footballBulletSpeedValue = 3;

    #region 继承的方法
    public override ZombieType zombieType => ZombieType.橄榄球僵尸;

    public override int HelmetArmorHP => footballHead.currentArmorHP;

    protected override void Start()
    {
        base.Start();

        //初始化默认手的状态
        ChangeHandWhenMove(true);
    }

    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);

        football.SetActive(true);
        isHaveFootball = true;
    }
    protected override void InitMoveSpeed()
    {
        // Replaces the base speed setup with the higher tier.
        SetHigherMoveSpeed();
    }

    protected override void InitZombiePart()
    {
        base.InitZombiePart();

        for (int i=0;i<headPart.Length;i++)
        {
            headPart[i].SetActive(true);
        }

        // Runs after the head parts are back on so the arms start in the walking pose.
        ChangeHandWhenMove(true);
    }
    protected override void InitAnim()
    {
        base.InitAnim();

        anim.SetTrigger("StartMoveTrig");
    }
    
    //初始化头盔
    protected override void InitArmor()
    {
        isHaveHelmetArmor = true;
        footballHead.gameObject.SetActive(true);
        footballHead.InitArmor();

        // The helmet makes bullet hits use the plastic sound until it breaks.
        bulletHitSfxType = BulletHitSfxType.塑料打击音效;
    }

    public override void TransToSmallBody()
    {
        base.TransToSmallBody();

        // Helmet HP is scaled by the same multiple as the shrunken body.
        footballHead.SetSmallArmorHP(judgeHPMultiple);
    }

    /// <summary>
    /// 扣除僵尸头盔生命
    /// </summary>
    /// <param name="_damage"></param>
    protected override void LostCurrentHP(int _damage)
    {
        if (isHaveHelmetArmor && footballHead.currentArmorHP > 0)
        {
            // Only damage beyond the helmet's remaining HP reaches the body. Example: helmet 30,
            // damage 50: body loses 20.
            if (_damage > footballHead.currentArmorHP)
            {
                currentHP -= _damage - footballHead.currentArmorHP;
            }

            footballHead.TakeDamage(_damage);

            // Once broken the armor flag is cleared, so later hits go straight to the body.
            if (footballHead.currentArmorHP <= 0) CreateFallFootballHead();
        }
        else
        {
            currentHP -= _damage;
        }
    }
    #endregion

    #region 切换形态
    protected override void ChangeHandWhenMove(bool _isMove)
    {
        // Back arms always follow the pose; front arms only while isHaveHand holds, so a lost arm
        // stays hidden.
        backHand.SetActive(_isMove);
        backHandWhenEat.SetActive(!_isMove);

        if (isHaveHand)
        {
            //当移动切换形态
            frontHandWhenEat.SetActive(!_isMove);
            frontHand.SetActive(_isMove);
            frontForearm.SetActive(true);
        }
    }
    #endregion

    #region 生成僵尸位
    protected override void CreateFallHand()
    {
        // The hand prop spawns at the forearm, and all front arm pieces are hidden whatever the
        // size.
        if (!isSmall)
        {
            ZombiePart fallhandPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.footballZombieHand);
            fallhandPart.InitZombiePart(frontForearm.transform.position);
        }
        frontHandWhenEat.SetActive(false);
        frontForearm.SetActive(false);
        frontHand.SetActive(false);

        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    protected override void CreateFallHead()
    {
        if (!isSmall)
        {
            ZombiePart fallHeadPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.footballZombieHead);
            // The head prop is placed at the first head part's position.
            fallHeadPart.InitZombiePart(headPart[0].transform.position);
        }
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(false);
        }

        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    /// <summary>
    /// 生成橄榄球双层头盔
    /// </summary>
    protected virtual void CreateFallFootballHead()
    {
        // Virtual so subclasses can swap the broken-helmet behaviour.
        if (!isSmall)
        {
            ZombiePart footballHeadFallPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.fallFootballhead);
            footballHeadFallPart.InitZombiePart(footballHead.transform.position);
        }

        isHaveHelmetArmor = false;
        footballHead.gameObject.SetActive(false);
        bulletHitSfxType = BulletHitSfxType.基础打击音效;
    }
    #endregion

    protected override void TranslationToEatState()
    {
        base.TranslationToEatState();

        // Only the first switch to eating throws; later eats find the flag false.
        if (isHaveFootball)
        {
            isHaveFootball = false;

            ThrowFootball();
        }
    }
    protected override void TranslationToDieState()
    {
        base.TranslationToDieState();

        // Hides the eating pose's back arm for the death animation.
        backHandWhenEat.SetActive(false);
    }

    protected virtual void ThrowFootball()
    {
        FootballBullet footballBullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.footballBullet).GetComponent<FootballBullet>();
        // Fired from the football's position toward lower x, then the held football is hidden.
        footballBullet.InitFootballBullet(footballBulletAttackValue, football.transform.position, footballBulletSpeedValue, Vector3.left);
        football.SetActive(false);
    }
}
