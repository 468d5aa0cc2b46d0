/*
 * Runs one pooled zombie from spawn to death. InitZombie resets every flag left from its last use,
 * takes the row cell and a draw order, and registers with ZombieManager. Update then walks the
 * zombie until a plant or an opposing zombie is in reach, and bites it on a timer until that
 * target goes away. Every damage path lowers HP and then drops the hand, then the head, and
 * finally starts the death animation; a headless body keeps draining in Update. Charm moves the
 * zombie between ZombieManager's lists and turns it around, and every exit ends in PushSelfToPool,
 * so InitZombie must run again before reuse.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 僵尸基类：所在行格子、绘图层级、状态机、血量、魅惑、死亡和对象池
/// </summary>
public class Zombie : Entity
{
    // 僵尸状态
    public enum ZombieState
    {
        移动状态,
        啃食状态,
        死亡状态,
        待机状态,
        暂停状态
    };
    protected ZombieState zombieState = ZombieState.待机状态;

    public virtual ZombieType zombieType { get; }

    [Header("僵尸")]
    [Tooltip("生成权重")]
    public int spawnWeight = 1;
    [Tooltip("僵尸阴影")]
    public GameObject zombieShadow;
    [Tooltip("子弹击中音效类型")]
    public BulletHitSfxType bulletHitSfxType = BulletHitSfxType.基础打击音效;

    [Header("攻击")]
    [Tooltip("啃食伤害")]
    public int attackValue = 50;
    [Tooltip("啃食间隔")]
    public float attackTime = 0.5f;
    /// <summary>
    /// Working copies of attackValue and attackTime, refilled by InitZombie; EatUpdate reads only
    /// these.
    /// </summary>
    protected int changeAttackValue;
    protected float changeAttackDuration;
    /// <summary>
    /// Counts down in EatUpdate and is refilled on entering the eat state, so the first bite comes
    /// a full interval after contact.
    /// </summary>
    private float attackTimer;

    [Header("移动")]
    [Tooltip("正常移速")]
    public float normalMoveSpeed = 0.4f;
    [Tooltip("较快移速")]
    public float highMoveSpeed = 0.8f;
    [Tooltip("更快移速")]
    public float higherMoveSpeed = 1f;
    [Tooltip("最快移速")]
    public float highestMoveSpeed = 1.2f;
    /// <summary>
    /// MoveUpdate reads moveSpeed; defaultMoveSpeed remembers the last tier set, so SetStartMove
    /// can restore it after SetStopMove zeroes moveSpeed.
    /// </summary>
    protected float moveSpeed;
    protected float defaultMoveSpeed;

    [Header("检测距离")]
    [Tooltip("向前跳跃检测距离")]
    public float jumpDetectDistance = 1.2f;
    [Tooltip("向后检测距离")]
    public float backDetectDistance = 0.3f;

    [Header("矮小体型")]
    [Tooltip("矮小体型血量倍率")]
    public float judgeHPMultiple = 0.5f;
    [Tooltip("矮小体型动画纵向偏移")]
    public float smallBodyAnimOffset = -0.4f;

    [HideInInspector] public Cell currentCell;
    /// <summary>
    /// Spawn number taken from ZombieManager's counter; SetSrArraySort adds it, so later spawns
    /// draw over earlier ones in the same row.
    /// </summary>
    protected int orderNum;

    [HideInInspector] public bool isDying = false; // 是否正在死亡
    [HideInInspector] public bool isBeCharm = false; // 是否被魅惑
    [HideInInspector] public bool isJumping = false; // 是否在跳跃
    [HideInInspector] public bool isInWater = false; // 是否在水中
    [HideInInspector] public bool isHaveShieldArmor = false; // 是否拥有盾牌护甲
    protected bool isDied = false;
    protected bool isSmall = false;
    protected bool isHaveHand = true;
    protected bool isHaveHead = true;
    protected bool isHaveHelmetArmor = false;
    protected bool isUnderWater = false;
    protected bool isReadyToEat = true;
    protected bool canEat = true;
    protected bool isInSoil = false;
    protected bool isFaceFront = true;

    protected Plant currentEatPlant;
    protected Zombie enemyZombie;

    /// <summary>
    /// Resting local position of the animation child, read once in Awake; InitAnim and
    /// TransToSmallBody work from it, so offsets never stack across reuse.
    /// </summary>
    private Vector3 defaultAnimPos;
    private float quicklyLostHPTimer;

    // 僵尸特性
    protected virtual float attackDistance => 0.6f;
    public virtual ZombieShieldArmor shieldArmor => null;
    public virtual int ShieldArmorHP => 0;
    public virtual int HelmetArmorHP => 0;
    public virtual bool CanBeCharm => true;
    public virtual bool IsHeavy => false;
    public virtual bool IsWaterZombie => false;
    /// <summary>
    /// With the defaults the hand drops at 180 HP or less and the head at 90 or less.
    /// </summary>
    public virtual float HPForLostHand => 180f;
    public virtual float HPForLostHead => 90f;

    // 重型僵尸不能被整个吞下
    public bool CanBeEat => !IsHeavy;

    // 检测点
    public Vector3 DetectPos => transform.position;

    protected override void Awake()
    {
        base.Awake();
        defaultAnimPos = anim.transform.localPosition;
    }

    protected override void Update()
    {
        base.Update();

        switch (zombieState)
        {
            case ZombieState.移动状态:
                MoveUpdate();
                break;
            case ZombieState.啃食状态:
                EatUpdate();
                break;
            default:
                break;
        }

        // Without its head the body drains until it falls.
        if (!isHaveHead && !isDying && (zombieState == ZombieState.移动状态 || zombieState == ZombieState.啃食状态))
            QuicklyLostHP();
    }

    #region 初始化
    // 从对象池取出后在某一行出生
    public virtual void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        // Callers pass y 0, so the height comes from the lane's cell.
        currentCell = CellManager.Instance.GetCellByHorizonLine(_lineNum, _pos);
        transform.SetParent(ZombieManager.Instance.transform);
        transform.position = new Vector3(_pos.x, currentCell.position.y);

        orderNum = _orderNum;
        ZombieManager.Instance.CurrentOrderNum++;

        // 设置默认属性
        maxHP = defaultMaxHP;
        currentHP = maxHP;
        changeAttackValue = attackValue;
        changeAttackDuration = attackTime;
        isDying = false;
        isDied = false;
        isBeCharm = false;
        isJumping = false;
        isInWater = false;
        isUnderWater = false;
        isInSoil = false;
        isSmall = false;
        isReadyToEat = true;
        canEat = true;
        isFaceFront = true;
        currentEatPlant = null;
        enemyZombie = null;

        // Subclass hooks run before the move state is entered, so an override can set armor flags
        // and a speed tier that the first MoveUpdate already uses.
        InitZombiePart();
        InitAnim();
        InitArmor();
        InitMoveSpeed();
        TranslationToMoveState();

        ZombieManager.Instance.AddZombie(this);
        SetSrArraySort();

        // Runs after maxHP and currentHP were reset, so it halves fresh values: a defaultMaxHP of
        // 270 gives 135 with the default multiple.
        if (LVManager.Instance.levelZombieType == LevelZombieType.缩小僵尸体型) TransToSmallBody();
    }

    protected virtual void InitZombiePart()
    {
        isHaveHand = true;
        isHaveHead = true;
    }

    protected virtual void InitAnim()
    {
        defaultAnimSpeed = 1f;
        anim.speed = defaultAnimSpeed;
        // Undoes a small body or a rise from the soil left from the last life.
        anim.transform.localScale = new Vector3(1f, 1f, 1f);
        anim.transform.localPosition = defaultAnimPos;
    }

    protected virtual void InitArmor()
    {
        isHaveHelmetArmor = false;
        isHaveShieldArmor = false;
        bulletHitSfxType = BulletHitSfxType.基础打击音效;
    }

    protected virtual void InitMoveSpeed()
    {
        SetNormalMoveSpeed();
    }

    // 设置绘图层级：每行一个层级带，后出生的僵尸在上
    public override void SetSrArraySort()
    {
        for (int i = 0; i < srArray.Length; i++)
        {
            // Rows get bands of 1000: row 2 gives 5000 - 2000 + 500 = 3500, so a renderer with
            // default order 3 and orderNum 7 draws at 3510. Larger y draws lower, and a zombie
            // keeps to its band while default order plus orderNum stays under 500.
            srArray[i].sortingOrder = defaultSrSortList[i] + (5000 - currentCell.point.y * 1000) + 500 + orderNum;
        }
    }
    #endregion

    #region 移动
    protected virtual void MoveUpdate()
    {
        // Charmed zombies and zombies facing back walk right. Slower animation (cold) slows the
        // walk too, and a frozen zombie stands still.
        float direction = (isBeCharm || !isFaceFront) ? 1 : -1;
        transform.position += new Vector3(direction * moveSpeed * anim.speed * Time.deltaTime, 0);
        // The cell is re-read from the new x along the same row every frame, so currentCell
        // follows the column while the row never changes here.
        currentCell = CellManager.Instance.GetCellByHorizonLine(currentCell.point.y, transform.position);

        // 第一个走过草坪左边的僵尸进屋
        if (!isBeCharm && isFaceFront && ZombieManager.Instance.zombieInHouse == null && transform.position.x < HouseLineX)
        {
            EnterHouse();
            return;
        }

        if (isBeCharm) CharmMoveUpdate();
        else NormalMoveUpdate();
    }

    protected virtual void NormalMoveUpdate()
    {
        if (!canEat || !isReadyToEat) return;

        // 面前可以啃食的植物优先，其次是被魅惑的僵尸
        Plant plant = PlantManager.Instance.GetPlantByLineMinDistance(currentCell.point.y, DetectPos, attackDistance, backDetectDistance);
        if (plant != null)
        {
            currentEatPlant = plant;
            enemyZombie = null;
            TranslationToEatState();
            return;
        }

        Zombie enemy = ZombieManager.Instance.GetEnemyZombieByZombie(currentCell.point.y, DetectPos, attackDistance);
        if (enemy != null)
        {
            currentEatPlant = null;
            enemyZombie = enemy;
            TranslationToEatState();
        }
    }

    protected virtual void CharmMoveUpdate()
    {
        // Charmed zombies look only for zombies to eat, never plants, and are pooled once out of
        // the map when none is in reach.
        Zombie enemy = ZombieManager.Instance.GetEnemyZombieByCharmZombie(currentCell.point.y, DetectPos, attackDistance);
        if (enemy != null)
        {
            currentEatPlant = null;
            enemyZombie = enemy;
            TranslationToEatState();
            return;
        }

        DieWhenOutMap();
    }

    // 离开地图后回收
    protected void DieWhenOutMap()
    {
        if (transform.position.x > MapRightX || transform.position.x < HouseLineX - 2f)
        {
            PushSelfToPool();
        }
    }

    // 草坪左边的进屋线
    private float HouseLineX => CellManager.Instance.GetCellByPoint(0, currentCell.point.y).position.x - 2f;

    // 草坪右边界
    private float MapRightX => CellManager.Instance.GetCellByLineNum(currentCell.point.y).position.x + 3f;

    // 进屋：游戏失败，走到房门口后播放失败动画
    private void EnterHouse()
    {
        // Claiming zombieInHouse first blocks any other zombie from entering. The pause state
        // stops Update, so only the two-second tween carries the zombie to the door, and the fail
        // animation starts when that tween completes.
        ZombieManager.Instance.zombieInHouse = this;
        zombieState = ZombieState.暂停状态;
        LVManager.Instance.GameEndFail();
        transform.DOMove(LVManager.Instance.entranceOfHouse.position, 2f).OnComplete(LVManager.Instance.GameEndFailPlayAnim);
    }

    public void SetStartMove()
    {
        moveSpeed = defaultMoveSpeed;
    }

    public void SetStopMove()
    {
        moveSpeed = 0;
    }

    protected void SetNormalMoveSpeed() => SetMoveSpeedValue(normalMoveSpeed);

    protected void SetHighMoveSpeed() => SetMoveSpeedValue(highMoveSpeed);

    protected void SetHigherMoveSpeed() => SetMoveSpeedValue(higherMoveSpeed);

    protected void SetHighestMoveSpeed() => SetMoveSpeedValue(highestMoveSpeed);

    protected void SetMoveSpeedValue(float _moveSpeed)
    {
        moveSpeed = _moveSpeed;
        defaultMoveSpeed = _moveSpeed;
    }

    // 被弹开一段距离（正数向前，负数向后）
    public void JumpDistance(float _distance)
    {
        // Positive distances move the way the zombie walks: left normally, right when charmed;
        // isFaceFront is not consulted. isJumping clears when the half-second tween completes.
        isJumping = true;
        float direction = isBeCharm ? 1 : -1;
        transform.DOMoveX(transform.position.x + direction * _distance, 0.5f).OnComplete(() => isJumping = false);
    }

    // 从地下（或水下）升起：动画从偏移处升回原位，遮罩遮住地面以下的部分
    public void MoveFromDownToUp(Vector3 _startOffset, float _maskDelayTime, float _moveTime, Vector3 _maskPos)
    {
        // Takes the current local position as the end point; the mask gets the zombie's highest
        // and lowest draw orders and is removed after the rise time plus the delay.
        Vector3 endPos = anim.transform.localPosition;
        anim.transform.localPosition = endPos + _startOffset;
        anim.transform.DOLocalMoveY(endPos.y, _moveTime);

        ZombieMask zombieMask = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.zombieMask).GetComponent<ZombieMask>();
        zombieMask.InitMask(_maskPos, GetMaxSrSortingOrder(), GetMinSrSortingOrder());
        zombieMask.DoDestroy(_moveTime + _maskDelayTime);
    }
    #endregion

    #region 啃食
    protected virtual void EatUpdate()
    {
        // Checked every frame before the timer, so a target that dies, is pooled, changes row or
        // changes side sends the zombie walking at once.
        if (!IsEatTargetValid())
        {
            TranslationToMoveState();
            return;
        }

        // The timer runs at animation speed: attackTime 0.5 at speed 0.5 gives a bite every real
        // second, and a stopped animator never bites.
        attackTimer -= Time.deltaTime * anim.speed;
        if (attackTimer > 0) return;
        attackTimer = changeAttackDuration;

        if (currentEatPlant != null)
        {
            // The bite may kill a plant that charms this zombie, which clears currentEatPlant.
            Plant eatPlant = currentEatPlant;
            // A pumpkin over the plant takes the bite first.
            Plant bitePlant = eatPlant.DamagePlant();
            // When no plant is returned nothing takes damage, yet the eat sound and EatPlantEvent
            // still run.
            if (bitePlant != null) bitePlant.TakeDamage(changeAttackValue);
            AudioManager.Instance.PlayZombieEatSfx();
            if (eatPlant.currentHP <= 0) AudioManager.Instance.PlayZombieSwallowSfx();
            EatPlantEvent(eatPlant);
        }
        else
        {
            enemyZombie.TakeDamage(changeAttackValue);
            AudioManager.Instance.PlayZombieEatSfx();
        }
    }

    // 啃食目标是否还在
    private bool IsEatTargetValid()
    {
        // All of these must hold: the plant is active, alive, on a cell in this zombie's row, and
        // still in PlantManager's list.
        if (currentEatPlant != null)
            return currentEatPlant.gameObject.activeSelf && currentEatPlant.currentHP > 0 && currentEatPlant.currentCell != null
                && currentEatPlant.currentCell.point.y == currentCell.point.y && PlantManager.Instance.plantList.Contains(currentEatPlant);
        // The enemy must still be on the other side, so charming either zombie ends the fight.
        return enemyZombie != null && enemyZombie.gameObject.activeSelf && !enemyZombie.isDying && enemyZombie.isBeCharm != isBeCharm;
    }

    protected virtual void EatPlantEvent(Plant _eatPlant)
    {
    }

    protected virtual void ChangeHandWhenMove(bool _isMove)
    {
    }
    #endregion

    #region 状态转换
    public virtual void TranslationToMoveState()
    {
        zombieState = ZombieState.移动状态;
        // The animator is re-enabled in case a pause turned it off, and both targets are dropped
        // so the next MoveUpdate searches afresh.
        anim.enabled = true;
        anim.SetBool("IsEat", false);
        ChangeHandWhenMove(true);
        currentEatPlant = null;
        enemyZombie = null;
    }

    protected virtual void TranslationToEatState()
    {
        zombieState = ZombieState.啃食状态;
        anim.SetBool("IsEat", true);
        ChangeHandWhenMove(false);
        attackTimer = changeAttackDuration;
    }

    protected virtual void TranslationToDieState()
    {
        // A frozen animation would never reach the Die event, so the state is cleared first.
        TranslationToNormalState();
        zombieState = ZombieState.死亡状态;
        isDying = true;
        // isDying blocks every damage path from here on, and the collider is switched off for the
        // falling body.
        cd.enabled = false;
        anim.enabled = true;
        anim.SetTrigger("DieTrig");
        AudioManager.Instance.PlayZombieFallSfx();
    }

    // 关卡开始前的预览：不移动，不加入僵尸列表
    public void TranslationToIdleState()
    {
        zombieState = ZombieState.待机状态;
        cd.enabled = false;
    }

    // 游戏结束时暂停
    public void TranslationToPause()
    {
        zombieState = ZombieState.暂停状态;
        anim.enabled = false;
    }

    public virtual void TranslationToCharmState()
    {
        if (!CanBeCharm || isBeCharm) return;

        // The lists are chosen by isBeCharm, so the zombie leaves zombieList before the flag is
        // set and joins charmZombieList after.
        ZombieManager.Instance.RemoveZombie(this);
        isBeCharm = true;
        ZombieManager.Instance.AddZombie(this);

        // The 180-degree turn faces the zombie right, the way MoveUpdate now walks it. Leaving the
        // eat state drops a plant target, which IsEatTargetValid alone would keep because it
        // checks side only for zombie targets.
        transform.rotation = Quaternion.Euler(0, 180, 0);
        for (int i = 0; i < srArray.Length; i++) srArray[i].color = new Color(1, 0.6f, 0.9f);
        if (zombieState == ZombieState.啃食状态) TranslationToMoveState();

        AudioManager.Instance.PlayTransToCharmSfx();
    }

    public virtual void TransToSmallBody()
    {
        // Scale and offset start from defaultAnimPos, so they do not stack, but HP is cut again on
        // each call and truncated: currentHP 181 with multiple 0.5 becomes 90.
        isSmall = true;
        anim.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        anim.transform.localPosition = defaultAnimPos + new Vector3(0, smallBodyAnimOffset);
        maxHP = (int)(maxHP * judgeHPMultiple);
        currentHP = (int)(currentHP * judgeHPMultiple);
    }
    #endregion

    #region 受伤
    public override void TakeDamage(int _damage)
    {
        if (isInvincible || isDying) return;

        // Unity cannot start a coroutine on an inactive object, so the flash is skipped then while
        // the damage still applies.
        if (gameObject.activeSelf) StartCoroutine(ChangeBrightnessWhenHurt(0.25f));
        // LostCurrentHP is the override point for how damage is taken; then the hook runs, then
        // UpdateHPState may start the death.
        LostCurrentHP(_damage);
        ExtraEventWhenTakeDamage();
        UpdateHPState();
    }

    public override void TakePoisonedDamage()
    {
        if (isInvincible || isDying) return;

        if (gameObject.activeSelf) StartCoroutine(ChangeBrightnessWhenHurt(0.25f));
        base.TakePoisonedDamage();
        ExtraEventWhenTakeDamage();
        UpdateHPState();
    }

    // 火焰伤害：烧伤会驱散寒冷
    public void TakeFireDamage(int _damage)
    {
        TakeDamage(_damage);
        if (!isDying) TranslationToBurnState(3f);
    }

    // 巨额伤害：无视护甲，死亡时化为灰烬
    public void TakeMassiveDamage(int _damage)
    {
        if (isInvincible || isDying) return;

        // Goes straight to currentHP, skipping LostCurrentHP, the hook and the flash; a kill pools
        // the zombie at once as ashes, with no fall animation.
        currentHP -= _damage;
        if (currentHP <= 0) DieByExplosion();
        else UpdateHPState();
    }

    // 爆炸伤害：死亡时化为灰烬
    public virtual void TakeDamageByExplosion(int _damage)
    {
        if (isInvincible || isDying) return;

        LostCurrentHP(_damage);
        if (currentHP <= 0) DieByExplosion();
        else UpdateHPState();
    }

    protected virtual void LostCurrentHP(int _damage)
    {
        currentHP -= _damage;
    }

    protected virtual void ExtraEventWhenTakeDamage()
    {
    }

    // 按血量掉手、掉头、死亡
    private void UpdateHPState()
    {
        // The checks run in turn, so one hit can do all three: 270 HP taking 200 falls to 70,
        // under both 180 and 90.
        if (isHaveHand && currentHP <= HPForLostHand)
        {
            CreateFallHand();
            isHaveHand = false;
        }
        if (isHaveHead && currentHP <= HPForLostHead)
        {
            CreateFallHead();
            isHaveHead = false;
        }
        if (currentHP <= 0 && !isDying) TranslationToDieState();
    }

    // 掉头后快速失血
    protected virtual void QuicklyLostHP()
    {
        // 6 HP every 0.1 s is 60 per second, so 90 HP left at head loss lasts about 1.5 s.
        quicklyLostHPTimer -= Time.deltaTime;
        if (quicklyLostHPTimer > 0) return;
        quicklyLostHPTimer = 0.1f;
        currentHP -= 6;
        if (currentHP <= 0) TranslationToDieState();
    }

    public void HealingHP(int _healHP)
    {
        currentHP += _healHP;
        // Capped at maxHP; a lost hand and head stay lost, since only InitZombiePart restores
        // them.
        if (currentHP > maxHP) currentHP = maxHP;

        // 受疗特效
        ParticleEft healingEft = Instantiate(GameManager.Instance.GameConf.zombieHealingParticle);
        healingEft.InitParticleEft(transform.position);
    }

    protected virtual void CreateFallHand()
    {
        isHaveHand = false;
    }

    protected virtual void CreateFallHead()
    {
        isHaveHead = false;
    }

    public virtual void LostShieldAromr()
    {
        isHaveShieldArmor = false;
    }
    #endregion

    #region 检测
    // 正常检测：潜水、出土中和预览的僵尸检测不到
    public bool CanBeDetect() => !isUnderWater && !isInSoil && zombieState != ZombieState.待机状态;

    // 水下也能检测到
    public bool CanBeDetectUnderWater() => !isInSoil && zombieState != ZombieState.待机状态;

    // 地下也能检测到
    public bool CanBeDetectUndetGround() => !isUnderWater && zombieState != ZombieState.待机状态;
    #endregion

    #region 死亡
    // 正常死亡
    public void Die()
    {
        TheLanguageOfDeath();
        PushSelfToPool();
    }

    // 被小推车碾压
    public void DieByCart()
    {
        Die();
    }

    // 被炸成灰烬
    private void DieByExplosion()
    {
        // The ashes take the zombie's top draw order so they appear where the body was; Die then
        // pools the body at once.
        TurnIntoAshes ashes = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.explosionBody).GetComponent<TurnIntoAshes>();
        ashes.InitEft(transform.position);
        ashes.InitSrSort(GetMaxSrSortingOrder());
        Die();
    }

    // 被水草缠住拖入水底
    public void BeTangleToWater()
    {
        // isDying is set first so no hit can start a second death during the one-second wait. The
        // pause also freezes the animator, and pooling before the wait ends would cancel the
        // delayed Die through StopAllCoroutines.
        isDying = true;
        SetStopMove();
        TranslationToPause();

        GameObject tangle = Instantiate(GameManager.Instance.GameConf.kelpTangle, transform.position, Quaternion.identity);
        Destroy(tangle, 1f);
        AudioManager.Instance.PlayKelpTangleSfx();

        StartCoroutine(DelayDieInWater(1f));
    }

    private IEnumerator DelayDieInWater(float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        Die();
    }

    protected virtual void TheLanguageOfDeath()
    {
    }

    protected override void ResetState()
    {
        base.ResetState();
        transform.rotation = Quaternion.identity;
    }

    // 放回对象池
    public override void PushSelfToPool()
    {
        // Coroutines, invokes and tweens on both the root and the animation child stop before
        // pooling, so none fires on a reused zombie; the pool key comes from zombieType.
        StopAllCoroutines();
        CancelInvoke();
        transform.DOKill();
        anim.transform.DOKill();
        ZombieManager.Instance.RemoveZombie(this);
        ResetState();
        PoolManager.Instance.PushObj(ZombieManager.Instance.GetZombieObjByType(zombieType), gameObject);
    }
    #endregion
}
