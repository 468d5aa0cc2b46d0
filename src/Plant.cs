/*
 * Base behaviour for every plant on the grid. It covers a three-state machine dispatched in
 * Update, placing the plant into a Cell slot chosen by plantCellType, sprite sorting derived from
 * grid coordinates, daytime sleep for mushrooms, damage, healing and death through the object
 * pool. InitPlant is the entry point: it enables the plant, resets HP, parents it under
 * PlantManager, fills the cell, registers it, sorts its sprites and may put it to sleep. Die and
 * RemoveByShovel both end in PushSelfToPool. That method stops coroutines, unregisters the plant,
 * runs ResetState (which clears the cell) and returns the object to the pool keyed by plantType.
 */
using System.Collections;
using UnityEngine;

public class Plant : Entity
{
    // 检测距离
    protected float shorterDetectDis = 0.5f;
    protected float shortDetectDis = 1.5f;
    protected float mediumDetectDis = 2.6f;

    // 植物状态
    public enum PlantState
    {
        静默状态,
        启用状态,
        暂停状态
    };
    /// <summary>
    /// OnEnable forces this state every time an object leaves the pool, so a plant stays inert
    /// until InitPlant calls TranslationToEnable.
    /// </summary>
    private PlantState plantState = PlantState.静默状态;

    public Cell currentCell;
    [Tooltip("阴影")] public GameObject shadow;
    [HideInInspector] public bool isSleep = false; // 是否沉睡
    protected ParticleEft sleepEffect = null;
    [HideInInspector] public bool isStrengtherByLeader = false; // 是否状态因队长光环增强
    protected StrengthenArrowhead yellowArrowhead = null;

    public virtual PlantType plantType { get; }
    public virtual PlantQualityType plantQualityType { get => PlantQualityType.基础植物; }
    public virtual PlantCellType plantCellType { get => PlantCellType.正中植物; }

    // 植物特性
    public virtual bool IsMushroom { get; } = false;
    public virtual bool IsBowling { get; } = false;
    public virtual bool IsVeryShort { get; } = false;

    // 可吃性
    public virtual bool CanBeEat { get; protected set; } = true;

    // 可跳性
    public virtual bool CanBeJump { get; } = true;

    // 可攻击性
    public virtual bool CanBeShoot { get; } = true;

    // 能否种植在草地上
    public virtual bool CanGrowInGrass { get; } = true;
    // 能否种植在池水上
    public virtual bool CanGrowInWater { get; } = false;
    // 能否种植在裸地上
    public virtual bool CanGrowInBareLand { get; } = false;
    // 能否种植在底座植物之上
    public virtual bool CanGrowOnBasePlant { get; } = true;
    // 能否种植在睡莲上
    public virtual bool CanGrowOnLilyPad { get; } = true;
    // 能否种植在花盆上
    public virtual bool CanGrowOnFlowerpot { get; } = true;

    public virtual Vector3 ChoosePoint { get => transform.position; }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Sleep is cleared on each enable; InitPlant decides again whether to sleep.
        isSleep = false;

        TranslationToDisable();
    }

    protected override void Update()
    {
        base.Update();

        // Only 启用状态 does work; the other two branches call empty methods.
        switch (plantState)
        {
            case PlantState.静默状态:
                DisableUpdate();
                break;
            case PlantState.启用状态:
                EnableUpdate();
                break;
            case PlantState.暂停状态:
                PauseUpdate();
                break;
            default:
                break;
        }
    }

    // 转为静默状态
    public virtual void TranslationToDisable()
    {
        plantState = PlantState.静默状态;
        anim.enabled = false;
        cd.enabled = false;

        // The shadow stays hidden while silent; TranslationToEnable shows it again.
        shadow.SetActive(false);

        HideHideSort();
    }

    // 转为启用状态
    public virtual void TranslationToEnable()
    {
        plantState = PlantState.启用状态;
        anim.enabled = true;
        cd.enabled = true;

        shadow.gameObject.SetActive(true);
    }

    // 转为暂停状态
    public void TranslationToPause()
    {
        plantState = PlantState.暂停状态;
        // Pause only stops the animator; the collider and shadow keep their state.
        anim.enabled = false;
    }

    // 静默
    protected void DisableUpdate()
    {

    }

    // 启用
    protected virtual void EnableUpdate()
    {
        if (currentCell != null && currentCell.cellType == CellType.池水)
        {
            // Bobs the plant around the cell's y with amplitude 0.05, driven by Time.time at speed
            // 1.5.
            FloatInWater(currentCell.position, 1.5f, 0.05f);
        }

        // Subclass work is split here: EnableAwakeUpdate runs while awake (ShootPlant shoots
        // there), and EnableSleepUpdate runs while asleep.
        if (!isSleep)
        {
            EnableAwakeUpdate();
        }
        else
        {
            EnableSleepUpdate();
        }
    }

    // 暂停
    public void PauseUpdate()
    {

    }

    // 与按钮交互的种植流程
    public virtual void InitPlant(Cell _plantCell)
    {
        // 设置状态
        TranslationToEnable();

        // 设置默认属性
        maxHP = defaultMaxHP; // 默认最大值
        // This sets the field directly; DefensePlant sets it again through its CurrentHP property
        // after this base call returns.
        currentHP = maxHP; // 当前值

        // 设置父节点
        transform.SetParent(PlantManager.Instance.transform);

        // 填入格子
        FillCell(_plantCell);

        // 加入植物列表
        PlantManager.Instance.AddPlant(this);

        // 设置层级
        SetSrArraySort();

        // 是否直接进入睡眠状态
        if (IsShouldSleep()) TranslationToSleep();

        // 种植音效
        if (_plantCell.cellType == CellType.草地) AudioManager.Instance.PlayGrowPlantSfx();
        if (_plantCell.cellType == CellType.池水) AudioManager.Instance.PlayGrowPlantInWaterSfx();
    }

    // 设置绘图层级
    public override void SetSrArraySort()
    {
        // 设置植物本体的绘图层级
        switch (plantCellType)
        {
            case PlantCellType.正中植物:
                for (int i = 0; i < srArray.Length; i++)
                {
                    // Rows dominate columns: each row step shifts the order by 1000 and each
                    // column by 50, so lower y draws above, and within a row lower x draws above.
                    // For point (2,1): base + 4000 + 400 + 10.
                    srArray[i].sortingOrder = defaultSrSortList[i] + (5000 - currentCell.point.y * 1000) + (500 - currentCell.point.x * 50) + 10; // 自身格子层级
                }
                break;
            case PlantCellType.底座植物:
                for (int i = 0; i < srArray.Length; i++)
                {
                    // This uses 4000 instead of 5000 and adds no +10, so a 底座植物 sits 1010 below a
                    // 正中植物 on the same cell.
                    srArray[i].sortingOrder = defaultSrSortList[i] + (4000 - currentCell.point.y * 1000) + (500 - currentCell.point.x * 50); // 自身格子层级
                }
                break;
            // 南瓜头植物 and 咖啡豆植物 keep their sprite order untouched here.
            case PlantCellType.南瓜头植物:
                break;
            case PlantCellType.咖啡豆植物:
                break;
        }

        // 设置阴影的绘图层级
        if (plantCellType == PlantCellType.底座植物)
        {
            // A 底座植物's shadow drops to -1, behind everything. Any other shadow uses the 正中植物 cell
            // offset plus 6, just under the plant body's +10.
            shadow.GetComponent<SpriteRenderer>().sortingOrder = -1; // 阴影
        }
        else
        {
            shadow.GetComponent<SpriteRenderer>().sortingOrder = 5000 - currentCell.point.y * 1000 + (500 - currentCell.point.x * 50) + 6; // 阴影
        }
    }

    // 设置透明后的绘图排序
    public override void SetTransparentSrArraySort(Cell _targetCell)
    {
        // Unlike SetSrArraySort, every type shares the 5000 base here and only the offset differs:
        // 10, 3, or 0 for 南瓜头植物 and 咖啡豆植物, which do get sorted in this method.
        int sortingOrderOffset = 0;

        switch (plantCellType)
        {
            case PlantCellType.正中植物:
                sortingOrderOffset = 10;
                break;
            case PlantCellType.底座植物:
                sortingOrderOffset = 3;
                break;
            case PlantCellType.南瓜头植物:
                break;
            case PlantCellType.咖啡豆植物:
                break;
        }

        for (int i = 0; i < srArray.Length; i++)
        {
            srArray[i].sortingOrder = defaultSrSortList[i] + (5000 - _targetCell.point.y * 1000) + (500 - _targetCell.point.x * 50) + sortingOrderOffset;
        }

        // 设置阴影的绘图层级
        if (plantCellType == PlantCellType.底座植物)
        {
            shadow.GetComponent<SpriteRenderer>().sortingOrder = 5000 - _targetCell.point.y * 1000 + (500 - _targetCell.point.x * 50) + 2; // 阴影
        }
        else
        {
            shadow.GetComponent<SpriteRenderer>().sortingOrder = 5000 - _targetCell.point.y * 1000 + (500 - _targetCell.point.x * 50) + 6; // 阴影
        }
    }

    // 判断是否应该进入睡眠状态
    private bool IsShouldSleep()
    {
        bool isShould = false;

        // Only mushrooms sleep, and only when the level is in daytime.
        if (IsMushroom && LVManager.Instance.IsDay)
        {
            isShould = true;
        }

        return isShould;
    }

    // 获取伤害植物
    public Plant DamagePlant()
    {
        // Returns the plant that absorbs a hit aimed at this one. A pumpkin on the cell shields a
        // 正中植物. A 底座植物 hands the hit first to a pumpkin, then to a plant on top. A 咖啡豆植物 returns
        // null, and a 南瓜头植物 returns itself.
        Plant plant = this;

        switch (plantCellType)
        {
            case PlantCellType.正中植物:
                if (currentCell != null && currentCell.isHavePumpkinOnCell) plant = currentCell.CurrentPumpkinOnCell;
                break;
            case PlantCellType.底座植物:
                if (currentCell != null)
                {
                    if (currentCell.isHavePumpkinOnCell) plant = currentCell.CurrentPumpkinOnCell;
                    else if (currentCell.isHavePlantOnCell) plant = currentCell.CurrentPlantOnCell;
                }
                break;
            case PlantCellType.南瓜头植物:
                break;
            case PlantCellType.咖啡豆植物:
                plant = null;
                break;
            default:
                break;
        }

        return plant;
    }

    // 选择填充cell的优先级 正中植物 2 > 底座植物 1 > 南瓜头植物 3 > 咖啡豆植物 0
    public int ChoosePriority()
    {
        // Unrecognised types fall through to 0, the same value as 咖啡豆植物.
        int fillCellPriority = 0;

        switch (plantCellType)
        {
            case PlantCellType.正中植物:
                fillCellPriority = 2;
                break;
            case PlantCellType.底座植物:
                fillCellPriority = 1;
                break;
            case PlantCellType.南瓜头植物:
                fillCellPriority = 3;
                break;
            case PlantCellType.咖啡豆植物:
                fillCellPriority = 0;
                break;
            default:
                break;
        }

        return fillCellPriority;
    }

    // 能否被选中
    public virtual bool CanBeChoose()
    {
        // A 底座植物 is not choosable while a plant or pumpkin sits on its cell. One with no cell, and
        // every other type, is always choosable.
        bool isCan = true;

        if (plantCellType == PlantCellType.底座植物)
        {
            if (currentCell != null)
            {
                if (currentCell.isHavePlantOnCell || currentCell.isHavePumpkinOnCell)
                {
                    isCan = false;
                }
            }
        }

        return isCan;
    }

    // 进入睡眠状态
    public virtual void TranslationToSleep()
    {
        anim.speed = 0;
        isSleep = true;
        // Sleeping freezes the animator and clears invincibility. The particle is created only
        // once and parented so it follows the plant.
        isInvincible = false;

        if (sleepEffect == null)
        {
            sleepEffect = Instantiate(GameManager.Instance.GameConf.sleepParticle);
            sleepEffect.InitParticleEft(transform.position);
            sleepEffect.transform.SetParent(transform);
        }
    }

    // 醒来
    public virtual void TranslationToAwake()
    {
        anim.speed = 1;
        isSleep = false;

        if (sleepEffect != null)
        {
            // The particle came from Instantiate, so it is destroyed rather than pooled.
            Destroy(sleepEffect.gameObject);
            sleepEffect = null;
        }
    }

    public void AwakeAnim()
    {
        StartCoroutine(DelayAwakeAnim());
    }

    IEnumerator DelayAwakeAnim()
    {
        // The first loop makes 60 steps of 0.003, giving width -0.18 and height +0.18; the second
        // loop reverses this, so the scale ends where it started. Each wait lasts at least one
        // frame, so the real duration depends on frame rate.
        int changeTime = 60;
        float changeSecond = 0.001f;
        float changeAmplitude = 0.003f;

        for (int i = 0; i < changeTime; i++)
        {
            anim.transform.localScale += new Vector3(-changeAmplitude, +changeAmplitude);
            yield return new WaitForSeconds(changeSecond);
        }

        for (int i = 0; i < changeTime; i++)
        {
            anim.transform.localScale += new Vector3(+changeAmplitude, -changeAmplitude);
            yield return new WaitForSeconds(changeSecond);
        }
    }

    protected virtual void EnableAwakeUpdate() { }

    protected virtual void EnableSleepUpdate() { }

    // 填入格子
    public virtual void FillCell(Cell _cell)
    {
        currentCell = _cell;
        transform.position = _cell.position;

        // Bowling plants get a position and currentCell but never claim a slot, so they don't
        // block planting and skip the fill event.
        if (IsBowling) return;

        switch (plantCellType)
        {
            case PlantCellType.正中植物:
                currentCell.CurrentPlantOnCell = this;
                break;
            case PlantCellType.底座植物:
                currentCell.CurrentVehicleOnCell = this;
                break;
            case PlantCellType.南瓜头植物:
                currentCell.CurrentPumpkinOnCell = this;
                break;
            case PlantCellType.咖啡豆植物:
                currentCell.CurrentBeanOnCell = this;
                break;
            default:
                break;
        }

        PlantManager.Instance.EventWhenPlantFillCell();
    }

    // 清除格子
    public virtual void ClearCell()
    {
        if (currentCell != null)
        {
            switch (plantCellType)
            {
                case PlantCellType.正中植物:
                    currentCell.CurrentPlantOnCell = null;
                    break;
                case PlantCellType.底座植物:
                    currentCell.CurrentVehicleOnCell = null;
                    break;
                case PlantCellType.南瓜头植物:
                    currentCell.CurrentPumpkinOnCell = null;
                    break;
                case PlantCellType.咖啡豆植物:
                    currentCell.CurrentBeanOnCell = null;
                    break;
                default:
                    break;
            }

            // Nulling currentCell makes any later call a no-op; ResetState relies on this.
            currentCell = null;
        }
    }

    // 判断是否适合填入目标格子
    public virtual bool IsFitterTargetCell(Cell _targetCell)
    {
        // Only the slot matching this plant's type is checked. For example, a 南瓜头植物 fits a cell
        // that already holds a 正中植物.
        bool isFitter = true;

        switch (plantCellType)
        {
            case PlantCellType.正中植物:
                if (_targetCell.isHavePlantOnCell) isFitter = false;
                break;
            case PlantCellType.底座植物:
                if (_targetCell.isHaveVehicleOnCell) isFitter = false;
                break;
            case PlantCellType.南瓜头植物:
                if (_targetCell.isHavePumpkinOnCell) isFitter = false;
                break;
            case PlantCellType.咖啡豆植物:
                if (_targetCell.isHaveBeanOnCell) isFitter = false;
                break;
            default:
                break;
        }

        return isFitter;
    }

    // 受到伤害
    public override void TakeDamage(int _damage)
    {
        // Invincible plants ignore the hit entirely, with no flash.
        if (isInvincible) return;

        // The flash starts only on an active object, because StartCoroutine needs one.
        if (gameObject.activeSelf) StartCoroutine(ChangeBrightnessWhenHurt(0.25f));
        LostCurrentHP(_damage);

        // HP of 0 or below means death; otherwise the TakeDamageEvent hook runs. For example, a
        // 300 HP plant hit for 300 dies.
        if (!(currentHP > 0)) Die();
        else TakeDamageEvent();
    }

    // 受到毒性伤害
    public override void TakePoisonedDamage()
    {
        if (isInvincible) return;

        if (gameObject.activeSelf) StartCoroutine(ChangeBrightnessWhenHurt(0.25f));
        base.TakePoisonedDamage();

        if (!(currentHP > 0)) Die();
        else TakeDamageEvent();
    }

    protected virtual void LostCurrentHP(int _damage)
    {
        // DefensePlant overrides this to route the loss through CurrentHP so its state hooks fire.
        currentHP -= _damage;
    }

    protected virtual void TakeDamageEvent()
    {
    }

    // 受到治疗
    public void HealingHP(int _healHP)
    {
        // The particle and HealHPEvent run even when HP was already full.
        HealCurrentHP(_healHP);

        // 受疗特效
        ParticleEft healingEft = Instantiate(GameManager.Instance.GameConf.healingParticle).GetComponent<ParticleEft>();
        healingEft.InitParticleEft(transform.position);

        HealHPEvent();
    }

    protected virtual void HealCurrentHP(int _healHP)
    {
        currentHP += _healHP;

        // HP is capped at maxHP: a plant at 90 of 100 healed by 30 ends at 100.
        if (currentHP > maxHP)
        {
            currentHP = maxHP;
        }
    }

    protected virtual void HealHPEvent()
    {

    }

    // 被压扁而死
    public void DieBySquish()
    {
        // 拍扁植物生成
        Plant squashedPlant = PoolManager.Instance.GetObj(PlantManager.Instance.GetPlantByType(plantType)).GetComponent<Plant>();
        // A second pooled instance of the same type becomes an inert flattened corpse. It is kept
        // silent, sent to the back, squashed to 30% height, shifted down 0.45 and returned to the
        // pool after 15 seconds. The real plant then dies normally.
        squashedPlant.InitSrAndSort();
        squashedPlant.SetSrArrayMostBack();
        squashedPlant.TranslationToDisable();

        // 调整状态
        squashedPlant.transform.localScale = new Vector3(1f, 0.3f);
        squashedPlant.transform.position = transform.position - new Vector3(0, 0.45f);

        // 延时回收
        squashedPlant.DelayPushSelfToPool(15f);

        Die();
    }

    // 正常死亡
    public void Die()
    {
        // Die runs both death hooks, while RemoveByShovel runs only the first, so
        // TheSecondLanguageOfDeath is skipped on shovel removal.
        TheFirstLanguageOfDeath();
        TheSecondLanguageOfDeath();

        PushSelfToPool();
    }

    // 移除植物
    public void RemoveByShovel()
    {
        TheFirstLanguageOfDeath();

        PushSelfToPool();
    }

    protected virtual void TheFirstLanguageOfDeath()
    {

    }

    protected virtual void TheSecondLanguageOfDeath()
    {
            
    }

    // 重置状态
    protected override void ResetState()
    {
        base.ResetState();

        ClearCell();
        // Restores each sprite's original sorting and opaque white colour, undoing SetSrArraySort
        // and any tint.
        for (int i = 0; i < srArray.Length; i++)
        {
            srArray[i].sortingOrder = defaultSrSortList[i];
            srArray[i].color = new Color(1, 1, 1, 1);
        }

        transform.localScale = new Vector3(1, 1, 1);

        // Waking also destroys any sleep particle and restores animator speed for the next use.
        TranslationToAwake();
    }

    // 放回对象池
    public override void PushSelfToPool()
    {
        // Coroutines and invokes are stopped first so pending cooldowns, attack restores or
        // flashes can't touch the object after reset. ResetState runs before PushObj so the pooled
        // object is returned clean.
        StopAllCoroutines();
        CancelInvoke();
        PlantManager.Instance.RemovePlant(this);
        ResetState();
        PoolManager.Instance.PushObj(PlantManager.Instance.GetPlantByType(plantType), gameObject);
    }

    // 被强化
    public void GetLeaderStrengthen()
    {
        // The arrow is created only once; repeated strengthening just sets the flag again.
        if (yellowArrowhead == null)
        {
            yellowArrowhead = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.strengthenArrowhead).GetComponent<StrengthenArrowhead>();
            yellowArrowhead.InitStrengthenArrowhead(this);
        }

        isStrengtherByLeader = true;
    }

    // 失去强化
    public void RemoveLeaderStrengthen()
    {
        if (yellowArrowhead != null)
        {
            // The arrow is pooled and the reference cleared, so a later strengthen creates a fresh
            // one.
            yellowArrowhead.PushSelfToPool();
            yellowArrowhead = null;
        }

        isStrengtherByLeader = false;
    }

    public void FloatInWater(Vector3 _CellPos, float _floatSpeed, float _floatRange)
    {
        // Only y moves, around the cell's y; x keeps its current value and z becomes 0.
        float y = _CellPos.y + _floatRange * Mathf.Sin(Time.time * _floatSpeed);
        transform.position = new Vector3(transform.position.x, y);
    }
}
