/*
 * A heavy car zombie that never eats. While moving, it squishes plants and damages charmed zombies
 * in its row on a fixed timer, and it leaves a perish mark in field cells that don't yet have one.
 * damageZombieTimer is shared by the normal and charmed move updates, and each tick resets it to
 * 0.5 seconds. The shell sprite goes from full to half the first time HP drops to the worn
 * threshold, and to worn with smoke when CreateFallHand runs or a tire is punctured. Status
 * effects are ignored, and its quick HP-loss hook enters the die state only at zero HP.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 湮灭车僵尸
/// </summary>
public class PerishCarZombie : Zombie
{

    #region
    //个体变量

    //进入残破状态的血量    
    private float HPForEnterWorn = 050 + 540 + 300;

    //车壳图像
    [Header("湮灭车僵尸")]
    [Tooltip("车壳精灵")]
    public SpriteRenderer carShellSr;

    [Tooltip("满车壳图像")]
    public Sprite fullCarShellSprite;

    [Tooltip("半车壳图像")]
    public Sprite halfCarShellSprite;

    [Tooltip("破车壳图像")]
    public Sprite wornCarShellSprite;

    [Tooltip("冒黑烟")]
    public GameObject smokeObj;

    //压扁植物的距离
    private float squishPlantDis = 1.8f;

    //是否进入残破状态
    private bool isEnterWorn = false;


    //检测点
    [Tooltip("检测点")]
    public Transform detectTrans;

    //对植物造成的伤害时间
    private float damageZombieTime = 0.5f;
    /// <summary>
    /// Counts down by Time.deltaTime in both move updates and is reset to damageZombieTime on every
    /// tick.
    /// </summary>
    private float damageZombieTimer = 0.5f;
    //对植物造成的伤害
    private int damageZombieAttackValue = 100;

    #endregion

    #region 生命周期

    public override ZombieType zombieType => ZombieType.湮滅车僵尸;
    public override bool IsHeavy => true;
    /// <summary>
    /// 430 HP (230 + 180 + 20).
    /// </summary>
    public override float HPForLostHand => 230 + 180 + 20;
    /// <summary>
    /// 190 HP (100 + 70 + 20).
    /// </summary>
    public override float HPForLostHead => 100 + 70 + 20;
    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);

        // Resets the shell sprite, smoke and worn flag, so the car looks intact each time it is
        // initialised.
        carShellSr.sprite = fullCarShellSprite;
        smokeObj.SetActive(false);
        isEnterWorn = false;

        //设置命中音效
        bulletHitSfxType = BulletHitSfxType.铁质打击音效;

        AudioManager.Instance.PlayDriveCarSfx();
    }

    public override void TranslationToMoveState()
    {
        // Only sets the state and enables the animator; the base transition is not called.
        zombieState = ZombieState.移动状态;

        //开启动画
        anim.enabled = true;
    }

    /// <summary>
    /// Left empty so the car never enters the eat state; plants are handled by the squish tick
    /// instead.
    /// </summary>
    protected override void TranslationToEatState()
    {
        //不进入吃植物状态
    }
    protected override void NormalMoveUpdate()
    {
        base.NormalMoveUpdate();

        // A punctured tire sets isDied without entering the die state, so this return ends all
        // squishing from then on.
        if (isDied) return;

        damageZombieTimer -= Time.deltaTime;
        if (damageZombieTimer <= 0)
        {
            damageZombieTimer = damageZombieTime;

            //攻击植物
            for (int i = 0; i < PlantManager.Instance.plantList.Count; i++)
            {
                Plant _plant = PlantManager.Instance.plantList[i];

                //不对咖啡豆和无敌植物和已经碾碎过的灰烬植物造成伤害
                if (_plant.plantCellType != PlantCellType.咖啡豆植物 &&
                    !_plant.isInvincible &&
                    _plant.GetComponent<AshesPlant>() == null &&
                    _plant.currentCell.point.y == currentCell.point.y &&
                    _plant.transform.position.x > transform.position.x - squishPlantDis
                    && _plant.transform.position.x < transform.position.x + squishPlantDis * 0.5f)
                {

                    // That plant type dies normally and punctures the tire, which stops the car;
                    // every other plant is squished with the eat sound.
                    if (_plant.plantType == PlantType.小犬地刺)
                    {
                        _plant.Die();
                        BePunctureTire();
                    }
                    else
                    {
                        _plant.DieBySquish();
                        AudioManager.Instance.PlayZombieEatSfx();
                    }
                }
            }

            //攻击同行属于自身魅惑的僵尸
            for (int i = 0; i < ZombieManager.Instance.charmZombieList.Count; i++)
            {
                // Null entries in the charmed list are skipped. Charmed zombies in the same row
                // within 1.8 on either side take 100 damage on each tick.
                if (ZombieManager.Instance.charmZombieList[i] != null)
                {
                    Zombie _zombie = ZombieManager.Instance.charmZombieList[i];
                    if (!_zombie.isInvincible && _zombie.currentCell.point.y == currentCell.point.y &&
                        Mathf.Abs(_zombie.transform.position.x - transform.position.x) < squishPlantDis)
                    {
                        _zombie.TakeDamage(damageZombieAttackValue);
                        AudioManager.Instance.PlayZombieEatSfx();
                    }
                }
            }

            //刷新湮灭记号
            CreatePerishMarkUpdate();
        }
    }
    /// <summary>
    /// When charmed, the car hits ordinary zombies in its row within 1.8 for 100 damage per tick;
    /// it neither squishes plants nor leaves marks.
    /// </summary>
    protected override void CharmMoveUpdate()
    {
        base.CharmMoveUpdate();

        damageZombieTimer -= Time.deltaTime;
        if (damageZombieTimer <= 0)
        {
            damageZombieTimer = damageZombieTime;


            //攻击僵尸
            for (int i = 0; i < ZombieManager.Instance.zombieList.Count; i++)
            {
                if (ZombieManager.Instance.zombieList[i] != null)
                {
                    Zombie _zombie = ZombieManager.Instance.zombieList[i];
                    if (!_zombie.isInvincible && _zombie.currentCell.point.y == currentCell.point.y &&
                        Mathf.Abs(_zombie.transform.position.x - transform.position.x) < squishPlantDis)
                    {
                        _zombie.TakeDamage(damageZombieAttackValue);
                        AudioManager.Instance.PlayZombieEatSfx();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Replaces the base behaviour: the die state is entered only once currentHP is zero or below.
    /// </summary>
    protected override void QuicklyLostHP()
    {
        //仅自然死亡
        if (currentHP <= 0) TranslationToDieState();
    }

    //湮灭记号

    /// <summary>
    /// 生成湮灭记号的刷新
    /// </summary>
    private void CreatePerishMarkUpdate()
    {
        //超出场地格子，则不会产生湮灭记号
        if (currentCell.point.x < 9)
        {
            if (CanPlacePerishMark())
            {
                PerishMark _perishMark = PoolManager.Instance.
                    GetObj(GameManager.Instance.GameConf.perishMark).GetComponent<PerishMark>();

                _perishMark.InitPerishMark(currentCell, 50);
            }
        }

    }

    /// <summary>
    /// 是否能放置湮灭记号
    /// </summary>
    /// <returns></returns>
    private bool CanPlacePerishMark()
    {
        // Returns false if any existing perish mark was born in the current cell, so this check
        // never adds a second mark to a cell.
        bool _can = true;
        for (int i = 0; i < SpecialEffectManager.Instance.perishMarkList.Count; i++)
        {
            if (SpecialEffectManager.Instance.perishMarkList[i].bornCell == currentCell)
            {
                _can = false;
            }
        }
        return _can;
    }

    #endregion


    #region 技能表现


    protected override void ExtraEventWhenTakeDamage()
    {
        // isEnterWorn makes the switch to the half sprite happen once per initialisation.
        if (currentHP <= HPForEnterWorn && !isEnterWorn)
        {
            isEnterWorn = true;
            carShellSr.sprite = halfCarShellSprite;
        }
    }
    protected override void CreateFallHand()
    {
        // For the car this hook drops no part; it only shows the worn shell and turns on the
        // smoke.
        carShellSr.sprite = wornCarShellSprite;
        smokeObj.SetActive(true);
    }

    protected override void TheLanguageOfDeath()
    {
        // After the base death behaviour, an explosion effect array plays at the car's position
        // along with the crash sound.
        base.TheLanguageOfDeath();

        ParticleEftArray _perishCarBoomEft = GameObject.Instantiate(GameManager.Instance.GameConf.perishCarBoomEft);
        _perishCarBoomEft.InitParticleEftArray(transform.position);

        AudioManager.Instance.PlayCarBoomSfx();
    }

    /// <summary>
    /// 战损，被戳破轮胎
    /// </summary>
    private void BePunctureTire()
    {
        //战损表现
        CreateFallHand();

        //等同于死亡，但不是死亡状态
        SetStopMove();
        // isDied makes NormalMoveUpdate return early, which ends the squish ticks without entering
        // the die state; the puncture animation plays instead.
        isDied = true;
        anim.SetTrigger("PunctureTireTrig");

        //音频
        AudioManager.Instance.PlayPuncturnTireSfx();
    }
    #endregion

    #region 异常状态

    /// <summary>
    /// The car takes none of these status effects, because each transition is an empty override.
    /// </summary>
    public override void TranslationToFreezeState(float _freezeSeconds) { }

    public override void TranslationToColdState(float _coldSeconds) { }

    public override void TranslationToElectricShockState(float _electricShockSeconds) { }

    public override void TranslationToPoisoned(float _poisonedSeconds) { }

    public override void TranslationToBurnState(float _burnSeconds) { }
    #endregion
}
