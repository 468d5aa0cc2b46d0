/*
 * A zombie that cannot be charmed and that removes whatever it reaches along with itself. Each
 * move transition sets canEat. On entering the eat state it plays a blue-purple fire effect on the
 * plant or enemy zombie in front and returns that target to the pool, then does the same for
 * itself. It ignores explosion damage and all status effects, and it drops head and hand parts
 * unless small.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 湮灭僵尸
/// </summary>
public class PerishZombie : Zombie
{

    #region 生命周期

    [Header("湮滅僵尸")]
    [Tooltip("头")]
    public GameObject head;
    [Tooltip("手")]
    public GameObject hand;



    public override ZombieType zombieType => ZombieType.湮滅僵尸;
    public override bool CanBeCharm => false;    

    protected override void ShowHideSort()
    {
        base.ShowHideSort();

        head.SetActive(true);
        hand.SetActive(true);
    }

    public override void TranslationToMoveState()
    {
        zombieState = ZombieState.移动状态;

        //开启动画
        anim.enabled = true;

        // canEat is set on every move transition, so eating is never left disabled for this
        // zombie.
        canEat = true; //一定能碾压
    }

    protected override void TranslationToEatState()
    {
        //开启动画
        anim.enabled = true;

        //碾压植物
        if (currentEatPlant != null)
        {
            CreatePerishFire(currentEatPlant.transform.position); //碾压植物自己的特效
            currentEatPlant.PushSelfToPool();
        }
        else if (enemyZombie != null)
        {
            CreatePerishFire(enemyZombie.transform.position);//碾压僵尸自己的特效
            enemyZombie.PushSelfToPool();
        }

        CreatePerishFire(transform.position);//自己的特效
        PushSelfToPool();
    }

    private void CreatePerishFire(Vector3 _createPos)
    {
        //火爆特效
        FireCombustion _fireCombustion = PoolManager.Instance.
            GetObj(GameManager.Instance.GameConf.fireStarBulletCombustionEft).GetComponent<FireCombustion>();
        _fireCombustion.InitEft(_createPos);
        // Reuses the fire star bullet combustion effect, tinted blue-purple and removed after 0.41
        // seconds.
        _fireCombustion.GetComponentInChildren<SpriteRenderer>().color = new Color(0.25f, 0.2f, 0.8f);
        _fireCombustion.DoSelfDestroy(0.41f);
    }

    #endregion


    #region 僵尸零件

    protected override void CreateFallHand()
    {
        // The base part handling runs first, then the hand prop for this zombie is dropped unless
        // the body is small.
        base.CreateFallHand();

        if (!isSmall)
        {
            ZombiePart _perishZombieHand = GameObject.Instantiate(GameManager.Instance.ZombieConf.perishZombieHand);
            _perishZombieHand.InitZombiePart(hand.transform.position);
        }

        hand.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    protected override void CreateFallHead()
    {
        base.CreateFallHead();

        if (!isSmall)
        {
            ZombiePart _perishZombieHead = GameObject.Instantiate(GameManager.Instance.ZombieConf.perishZombieHead);
            _perishZombieHead.InitZombiePart(head.transform.position);
        }

        head.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    #endregion

    #region 异常状态

    /// <summary>
    /// Left empty, so explosions deal no damage to this zombie.
    /// </summary>
    public override void TakeDamageByExplosion(int _damage)
    {
        //爆炸伤害对于湮灭僵尸无效
    }

    /// <summary>
    /// Status effects are ignored through empty overrides.
    /// </summary>
    public override void TranslationToFreezeState(float _freezeSeconds) { }

    public override void TranslationToColdState(float _coldSeconds) { }

    public override void TranslationToElectricShockState(float _electricShockSeconds) { }

    public override void TranslationToPoisoned(float _poisonedSeconds) { }

    public override void TranslationToBurnState(float _burnSeconds) { }

    #endregion


}
