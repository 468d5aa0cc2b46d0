/*
 * Provides a base component for board entities that joins a single abnormal-state machine with
 * bookkeeping for its sprite renderers. Each frame, Update sends control to the method for the
 * current abnormalState, which counts down that state's timer and reverts when it runs out. Each
 * TranslationTo method first resets to normal, so only one state is active and entering a new one
 * replaces the old. OnEnable records the renderers, their default sorting orders and the default
 * material colour. The sorting and brightness helpers are later measured against these recorded
 * values. Subclasses fill in the empty hooks such as TakeDamage, PushSelfToPool and
 * SetSrArraySort.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 实体类
/// </summary>
public class Entity : MonoBehaviour
{
    /// <summary>
    /// 动画组件
    /// </summary>
    [HideInInspector]
    public Animator anim;

    /// <summary>
    /// 碰撞体组件
    /// </summary>
    protected Collider2D cd;

    /// <summary>
    /// 实体图片组件
    /// </summary>
    [HideInInspector]
    public SpriteRenderer[] srArray;

    /// <summary>
    /// 寒冷状态计时器
    /// </summary>
    private float coldStateTimer;

    /// <summary>
    /// 冻结状态计时器
    /// </summary>
    private float freezeStateTimer;

    /// <summary>
    /// 触电状态计数器
    /// </summary>
    private float electricShockStateTimer;

    /// <summary>
    /// 中毒状态计时器
    /// </summary>
    private float poisonedStateTimer;
    /// <summary>
    /// 烧伤状态计时器
    /// </summary>
    private float burnStateTimer;

    /// <summary>
    /// 中毒状态中扣血时间
    /// </summary>
    private float lostHPByPoisonedTime = 1;

    /// <summary>
    /// 中毒状态中扣血计时器
    /// </summary>
    private float lostHPByPoisonedTimer;

    #region 血量
    /// <summary>
    /// 默认最大血量
    /// </summary>
    [Header("血量")]
    [Tooltip("初始最大血量")]
    public int defaultMaxHP = 270;
    /// <summary>
    /// 最大生命
    /// </summary>
    [Tooltip("最大血量")]
    public int maxHP = 270;
    /// <summary>
    /// 当前生命
    /// </summary>
    [Tooltip("当前血量")]
    public int currentHP = 270;
    #endregion

    #region 显示遮罩所需参数
    /// <summary>
    /// 默认实体sr的排序序列
    /// </summary>
    [HideInInspector]
    public List<int> defaultSrSortList = new List<int>();

    /// <summary>
    /// 默认材质颜色
    /// </summary>
    protected Color defaultMaterialColor = new Color(0, 0, 0, 0);

    /// <summary>
    /// 是否处于高亮状态
    /// </summary>
    protected bool isInBright = false;
    #endregion

    /// <summary>
    /// 是否处于无敌状态
    /// </summary>
    [HideInInspector]
    public bool isInvincible = false;

    #region 异常状态
    /// <summary>
    /// 默认动画速度
    /// </summary>
    [HideInInspector]
    public float defaultAnimSpeed = 1;
    /// <summary>
    /// 记录异常状态
    /// </summary>
    [HideInInspector]
    public AbnormalState abnormalState = AbnormalState.常态;

    /// <summary>
    /// 冰花
    /// </summary>
    private IcicleEft icicle = null;
    #endregion

    protected virtual void Awake()
    {
        cd = GetComponent<Collider2D>();  //获取自身的碰撞体
        // The Animator may sit on a child, and InitSrAndSort later collects renderers from beneath
        // this Animator.
        anim = GetComponentInChildren<Animator>();  //获取自身的动画组件
    }

    protected virtual void OnEnable()
    {
        // Order matters: hidden parts are shown first so InitSrAndSort can collect them, because
        // GetComponentsInChildren without includeInactive skips inactive GameObjects. They are
        // hidden again afterwards.
        ShowHideSort();  //显示需要在激活后隐藏的sr
        InitSrAndSort();  //初始化sr和sort
        HideHideSort();  //隐藏需要在激活后显示的sr
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        // For the normal state this calls NormalStateUpdate, which does nothing in this class. An
        // enum value without a case does nothing at all.
        switch (abnormalState)
        {
            case AbnormalState.常态:
                NormalStateUpdate();
                break;

            case AbnormalState.中毒状态:
                PoisonedStateUpdate();
                break;

            case AbnormalState.寒冷状态:
                ColdStateUpdate();
                break;

            case AbnormalState.冻结状态:
                FreezeStateUpdate();
                break;

            case AbnormalState.触电状态:
                ElectricShockStateUpdate();
                break;

            case AbnormalState.烧伤状态:
                BurnStateUpdate();
                break;
        }
    }

    #region 如何变成各种异常状态

    /// <summary>转化成常态</summary>
    public virtual void TranslationToNormalState()
    {
        abnormalState = AbnormalState.常态;  //变成常态
        anim.speed = defaultAnimSpeed;  //速度恢复正常
        // Color.white has alpha 1, so returning to normal also undoes any earlier
        // SetSrArrayOpacity.
        for (int i = 0; i < srArray.Length; i++) srArray[i].color = Color.white;
        DestroyIcicleEft();
    }

    /// <summary>变成中毒状态</summary>
    public virtual void TranslationToPoisoned(float _poisonedSeconds)
    {
        // Resetting first clears the previous state's speed, tint, timer effect and icicle. For
        // example, freezing a poisoned entity ends the poison, because only one state is tracked.
        TranslationToNormalState();
        abnormalState = AbnormalState.中毒状态;  //切换状态
        poisonedStateTimer = _poisonedSeconds;  //重置计时器
        // The damage tick timer starts at one second, so the first poison damage lands one second
        // after poisoning begins.
        lostHPByPoisonedTimer = lostHPByPoisonedTime;
        for (int i = 0; i < srArray.Length; i++) srArray[i].color = Color.green;
        DestroyIcicleEft();
    }

    /// <summary>变成冷状态</summary>
    public virtual void TranslationToColdState(float _coldSeconds)
    {
        TranslationToNormalState();
        abnormalState = AbnormalState.寒冷状态;  //切换状态
        coldStateTimer = _coldSeconds;  //重置计时器
        // With defaultAnimSpeed 1 the cold animation runs at 0.5.
        anim.speed = defaultAnimSpeed * 0.5f;  //速度变慢一半
        for (int i = 0; i < srArray.Length; i++) srArray[i].color = new Color(0.5f, 0.6f, 1);
        DestroyIcicleEft();
    }

    /// <summary>变成冻结状态</summary>
    public virtual void TranslationToFreezeState(float _freezeSeconds)
    {
        TranslationToNormalState();
        abnormalState = AbnormalState.冻结状态;  //切换状态
        freezeStateTimer = _freezeSeconds;  //重置计时器
        // Freezing stops the animation entirely and uses the same blue tint as cold. Only this
        // state creates the icicle effect.
        anim.speed = 0;  //速度变量0
        for (int i = 0; i < srArray.Length; i++) srArray[i].color = new Color(0.5f, 0.6f, 1);
        CreateIcicleEft();
    }

    /// <summary>变成触电状态</summary>
    public virtual void TranslationToElectricShockState(float _electricShockSeconds)
    {
        TranslationToNormalState();
        abnormalState = AbnormalState.触电状态;  //切换状态
        electricShockStateTimer = _electricShockSeconds;  //重置计时器
        for (int i = 0; i < srArray.Length; i++) srArray[i].color = new Color(0.6f, 0.3f, 0.9f);
        DestroyIcicleEft();
    }

    /// <summary>变成烧伤状态</summary>
    public virtual void TranslationToBurnState(float _burnSeconds)
    {
        TranslationToNormalState();
        abnormalState = AbnormalState.烧伤状态;  //切换状态
        burnStateTimer = _burnSeconds;  //重置计时器
        for (int i = 0; i < srArray.Length; i++) srArray[i].color = new Color(1, 0.5f, 0.2f);
        DestroyIcicleEft();
    }
    #endregion

    #region 處理萬物狀態
    /// <summary>常態的Update</summary>
    protected virtual void NormalStateUpdate()
    {
    }

    /// <summary>中毒状态的Update</summary>
    protected virtual void PoisonedStateUpdate()
    {
        poisonedStateTimer -= Time.deltaTime;  //持续扣除持续时间
        // Both timers drop by frame time. Damage applies at most once per frame, even if a frame
        // is longer than the one-second interval.
        lostHPByPoisonedTimer -= Time.deltaTime;
        if (lostHPByPoisonedTimer <= 0)  //必须要到时间了
        {
            #region 重置扣血计时器
            lostHPByPoisonedTimer = lostHPByPoisonedTime;
            #endregion
            // In this class the damage only lowers currentHP, with no death check. For example, a
            // 3-second poison ticks about three times, at 1, 2 and 3 seconds, before the state
            // ends.
            TakePoisonedDamage();  //扣血
        }
        if (poisonedStateTimer <= 0)
        {
            TranslationToNormalState();   //结束状态
        }
    }

    /// <summary>寒冷状态的Update</summary>
    protected virtual void ColdStateUpdate()
    {
        coldStateTimer -= Time.deltaTime;  //持续扣除持续时间
        if (coldStateTimer <= 0)
        {
            TranslationToNormalState();   //结束状态
        }
    }

    /// <summary>冻结状态的Update</summary>
    protected virtual void FreezeStateUpdate()
    {
        freezeStateTimer -= Time.deltaTime;  //持续扣除持续时间
        if (freezeStateTimer <= 0)
        {
            // A freeze never returns straight to normal. For example, a 4-second freeze is
            // followed by 16 seconds of cold, so the entity is slowed for 20 seconds in all.
            TranslationToColdState(16);   //结束状态，变成冷冻状态16秒
        }
    }

    /// <summary>触电状态的Update</summary>
    protected virtual void ElectricShockStateUpdate()
    {
        electricShockStateTimer -= Time.deltaTime;  //持续扣除持续时间
        if (electricShockStateTimer <= 0)
        {
            TranslationToNormalState();   //结束状态
        }
    }

    /// <summary>烧伤状态的Update</summary>
    protected virtual void BurnStateUpdate()
    {
        burnStateTimer -= Time.deltaTime;  //持续扣除持续时间
        if (burnStateTimer <= 0)
        {
            TranslationToNormalState();   //结束状态
        }
    }
    #endregion

    #region 所有改变Sr的函数
    /// <summary>将实体设置在当前格子的SrSort中</summary>
    public virtual void SetSrArraySort()
    {
    }
    /// <summary>将实体重置在默认SrSort中</summary>
    protected void RestoreSrArraySort()
    {
        for (int i = 0; i < srArray.Length; i++)
        {
            // Index i of defaultSrSortList must belong to srArray[i]. InitSrAndSort fills the list
            // in that same order.
            srArray[i].sortingOrder = defaultSrSortList[i];
        }
    }
    /// <summary>将实体设置在透明度条件下</summary>
    public virtual void SetTransparentSrArraySort(Cell _targetCell)
    {
    }
    /// <summary>将srArray设置到最前面</summary>
    public virtual void SetSrArrayMostFront()
    {
        for (int i = 0; i < srArray.Length; i++)
        {
            // The offsets are added to the recorded defaults, not to the current orders, so
            // calling this again does not stack. The same holds for the -1000 in
            // SetSrArrayMostBack.
            srArray[i].sortingOrder = defaultSrSortList[i] + 6000;
        }
    }
    /// <summary>将srArray设置到最后面</summary>
    public virtual void SetSrArrayMostBack()
    {
        for (int i = 0; i < srArray.Length; i++)
        {
            srArray[i].sortingOrder = defaultSrSortList[i] - 1000;
        }
    }
    #endregion

    #region 打击狀態時候的變化
    /// <summary>被击中时变白</summary>
    protected IEnumerator ChangeBrightnessWhenHurt(float _brightNum)
    {
        // Only the first overlapping flash brightens, because SetupBrightColor checks isInBright.
        // An earlier coroutine's restore can therefore cut a later flash short.
        SetupBrightColor(_brightNum);
        yield return new WaitForSeconds(0.15f);
        RestoreBrightColor();
    }

    /// <summary>变亮</summary>
    public void SetupBrightColor(float _brightNum)
    {
        if (!isInBright)
        {
            for (int i = 0; i < srArray.Length; i++)
            {
                // new Color(1,1,1) has alpha 1, so alpha rises by _brightNum too. For example,
                // (0,0,0,0) with 0.3 becomes (0.3,0.3,0.3,0.3).
                srArray[i].material.color += new Color(1, 1, 1) * _brightNum;
            }
            isInBright = true;
        }
    }

    /// <summary>变暗</summary>
    public void RestoreBrightColor()
    {
        if (isInBright)
        {
            for (int i = 0; i < srArray.Length; i++)
            {
                // Every renderer is reset to the colour read from the first renderer's material in
                // InitSrAndSort, not to its own earlier colour.
                srArray[i].material.color = defaultMaterialColor;
            }
            isInBright = false;
        }
    }
    #endregion

    #region 改变透明度
    /// <summary>改变不透明度</summary>
    public void SetSrArrayOpacity(float _opacityNum)
    {
        for (int i = 0; i < srArray.Length; i++)
        {
            // The current RGB, including any state tint, is kept and only alpha changes.
            srArray[i].color = new Color(srArray[i].color.r, srArray[i].color.g, srArray[i].color.b, _opacityNum);
        }
    }

    /// <summary>恢复不透明度</summary>
    public void ResetSrArrayOpacity()
    {
        for (int i = 0; i < srArray.Length; i++)
        {
            // Resetting opacity also sets the colour to white, which removes a state tint while
            // abnormalState stays unchanged.
            srArray[i].color = new Color(1, 1, 1, 1);
        }
    }
    #endregion

    #region 初始化所需函数
    /// <summary>显示需要在激活后隐藏的组件</summary>
    protected virtual void ShowHideSort()
    {
    }

    /// <summary>初始化实体组件和sr排序</summary>
    public virtual void InitSrAndSort()
    {
        if (srArray.Length == 0)
        {
            // The renderers are collected only once, and only from the Animator's hierarchy.
            // Renderers outside it are never tinted or sorted.
            srArray = anim.GetComponentsInChildren<SpriteRenderer>();  //获取自身的实体图片组件
        }
        // An all-zero colour marks the default as not yet captured, so the first renderer's
        // material colour is read once.
        if (defaultMaterialColor == new Color(0, 0, 0, 0) && srArray.Length != 0)
        {
            defaultMaterialColor = srArray[0].material.color;  //获取默认材质颜色
        }
        // The default orders are recorded on the first enable only. Later enables keep those first
        // values even if the orders have changed since.
        if (defaultSrSortList.Count == 0)  //如果sr排序数组还为空则赋值
        {
            for (int i = 0; i < srArray.Length; i++)
            {
                defaultSrSortList.Add(srArray[i].sortingOrder);  //赋值默认sr排序数组
            }
        }
    }

    /// <summary>隐藏需要在激活后显示的组件</summary>
    protected virtual void HideHideSort()
    {
    }
    #endregion

    /// <summary>得到自身sr最大的sortingOrder</summary>
    public int GetMaxSrSortingOrder()
    {
        // The count starts at 0, so it returns 0 when there are no renderers or every order is
        // negative.
        int maxSort = 0;
        for (int i = 0; i < srArray.Length; i++)
        {
            if (srArray[i].sortingOrder > maxSort) maxSort = srArray[i].sortingOrder;
        }
        return maxSort;
    }

    /// <summary>得到自身sr最小的sortingOrder</summary>
    public int GetMinSrSortingOrder()
    {
        // The count starts at 10000, so it returns 10000 when there are no renderers or every
        // order is higher.
        int minSort = 10000;
        for (int i = 0; i < srArray.Length; i++)
        {
            if (srArray[i].sortingOrder < minSort) minSort = srArray[i].sortingOrder;
        }
        return minSort;
    }

    #region 实用异常状态函数
    /// <summary>创建冰花组件</summary>
    protected virtual void CreateIcicleEft()
    {
        if (icicle == null)
        {
            // The icicle is taken from the pool, placed 0.5 below the entity's position, and
            // parented so it follows the entity.
            icicle = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.icicleEft).GetComponent<IcicleEft>();
            icicle.InitIcicleEft(transform.position - new Vector3(0, 0.5f));
            icicle.transform.SetParent(transform);
        }
    }

    /// <summary>删除冰花组件</summary>
    protected void DestroyIcicleEft()
    {
        if (icicle != null)
        {
            icicle.SelfDestroy();
            // Clearing the reference lets a later freeze create a new icicle.
            icicle = null;
        }
    }
    #endregion

    /// <summary>中毒伤害，每次扣除当前血量的5％，最少10点，最多300点</summary>
    public virtual void TakePoisonedDamage()
    {
        int damage = (int)(currentHP * 0.05f);  //伤害
        if (damage < 10) damage = 10;
        else if (damage > 300) damage = 300;  //范围处理
        currentHP -= damage;
    }

    /// <summary>受到普通攻击</summary>
    /// <param name="_damage"></param>
    public virtual void TakeDamage(int _damage)
    {
    }

    /// <summary>重置状态</summary>
    protected virtual void ResetState()
    {
        // This returns to normal first, then re-enables the collider and Animator, clears
        // invincibility, and restores opacity, sorting and material colour.
        TranslationToNormalState();
        cd.enabled = true;  //重新启用碰撞体
        anim.enabled = true;  //重新启用动画
        isInvincible = false;  //是否无敌
        ResetSrArrayOpacity();  //回复不透明度
        RestoreSrArraySort();  //回复srArray的几何排序
        RestoreBrightColor();  //回复材质颜色
    }

    /// <summary>必须是引用PoolManager的子类复写：将实体身件push回对象池</summary>
    public virtual void PushSelfToPool()
    {
    }

    /// <summary>延迟延时释放自己</summary>
    public void DelayPushSelfToPool(float _delayTime)
    {
        // The coroutine runs on this component, so Unity stops it if the object is deactivated or
        // destroyed before the delay ends.
        StartCoroutine(DelayPush(_delayTime));  //开启协程函数
    }

    /// <summary>延时释放的协程函数</summary>
    private IEnumerator DelayPush(float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        PushSelfToPool();
    }
}
