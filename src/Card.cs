/*
 * Drives one plant card in one of three modes chosen by cardType: a slot card that cycles through
 * cooldown, waiting-for-sun and ready states; a conveyor card; and a falling card (seed rain or
 * parabola) that flickers and then expires. Clicking in game puts the plant into HandManager's
 * hand and marks this card as the selected one, clearing that flag on every other card. Later
 * frames watch HandManager.isGrowFromHand to learn that the plant was placed, then charge sun or
 * return the card to the pool. Before the game, clicks move a pooled copy from the choose excel
 * into the next trough slot, or send a trough card back. cardList, currentCardsNum and cardNum are
 * kept in step through the CardUIManager, SunManager and PoolManager singletons.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Hover scaling in OnPointerEnter/OnPointerExit only applies while the card is in the ready state.
/// </summary>
public class Card : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler
{
    //默认静默状态
    CardState cardState = CardState.静默状态;

    // 镜像 CardType引用
    CardType cardType = CardType.正常卡片;
    /// <summary>
    /// 彩色卡片
    /// </summary>
    [Tooltip("彩色卡片")]
    public Image cardLightImage;

    /// <summary>
    /// 黑白卡片
    /// </summary>
    [Tooltip("黑白卡片")]
    public Image cardGrayImage;

    /// <summary>
    /// 冷却高亮遮罩
    /// </summary>
    [Tooltip("冷却遮罩")]
    public Image cardMaskImage;

    /// <summary>
    /// 卡片对应的植物品质
    /// </summary>
    public PlantQualityType cardQualityType = PlantQualityType.基础植物;

    /// <summary>
    /// 显示卡片对应的植物类型
    /// </summary>
    public PlantType plantType = PlantType.水瓶葵 ;

    /// <summary>
    /// 所需阳光文本
    /// </summary>
    [Tooltip("所需阳光文本")]
    public TextMeshProUGUI showNeedSunPoint;

    /// <summary>
    /// Cooldown length in seconds. cdTimer counts down from it, and the mask fill is cdTimer /
    /// cdTime.
    /// </summary>
    [SerializeField]private float cdTime=2f;
    [SerializeField] private float cdTimer=0f;
    [Tooltip("植物初始所需星光")] public int defaultNeedSunPoint = 75;
    /// <summary>
    /// Copied from defaultNeedSunPoint in Awake. It is compared with SunManager.sunPoint and
    /// subtracted when the plant is placed.
    /// </summary>
    [HideInInspector]public int currentNeedSunPoint = 75;
    /// <summary>
    /// Copies left in the choose excel. Each add decrements it, at 0 the card goes gray and can't
    /// be chosen, and a return increments it on the excel card.
    /// </summary>
    [Tooltip("该卡片数量")] public int cardNum = 1;
    [HideInInspector]public bool canClick = true;//当卡片正在移动时，不允许继续移动
    /// <summary>
    /// Replaces cdTimer in EnableCard, so re-enabling can start part-way through a cooldown.
    /// </summary>
    [SerializeField]private float defaultCdTimer;

    /// <summary>
    /// Marks the one card whose plant is in the hand, so only that card reacts when isGrowFromHand
    /// is raised.
    /// </summary>
    private bool isThisCardOnHand = false;
    /// <summary>
    /// Set on the trough copy only once its move into the slot finishes.
    /// </summary>
    private bool isInCardTrough = false;
    private bool canBeChoose = true;
    #region 掉落卡片信息
    //卡片生存时间
    [Header("种子雨卡片信息、掉落卡片信息")]
    private float flickerTime = 30f; //生存时间 
    /// <summary>
    /// Lifetime countdown for a falling card. InitFallCard resets it to flickerTime.
    /// </summary>
    private float flickerTimer = 30f;
    //卡片闪烁频率
    private float flickerFrequency = 0.7f; 
    /// <summary>
    /// These flags keep each flicker coroutine from being started more than once per lifetime.
    /// </summary>
    private bool isFlickering = false;
    private bool isQuickFlickering = false;
    [HideInInspector]public float moveDuration = 0.3f;
    #endregion

    /// <summary>
    /// cardState starts at 静默状态, which NormalCardUpdate has no case for. A slot card therefore
    /// stays idle until a transition such as EnableCard runs.
    /// </summary>
    private void Awake() 
    {
        ShowLight();
        currentNeedSunPoint = defaultNeedSunPoint; 
    }
    private void Update()
    {
        switch (cardType)
        {
            case CardType.正常卡片:
                NormalCardUpdate();
                break;
            case CardType.传送带卡片:
                ConveyCardUpdate();
                break;
            case CardType.掉落卡片:
                FallCardUpdate();
                break;
        }
    }
    //将卡片转换为正常卡片
    public void TransToNormalCard()
    {
        cardType = CardType.正常卡片;
    }

    #region 正常类型卡片
    //更改ShowNeedSunPoint文本
    private void NormalCardUpdate()
    {
        // Refreshed every frame, so any change to currentNeedSunPoint shows at once.
        showNeedSunPoint.text = currentNeedSunPoint.ToString();
        switch (cardState)
        {
            case CardState.冷却状态:
                CoolingUpdate();
                break;
            case CardState.星光不足状态:
                WaitingSunUpdate();
                break;
            case CardState.可种植状态:
                ReadyUpdate();
                break;
        }
    }
    /// <summary>
    /// Selection only succeeds when the card is ready and the sun is at least the cost. Slot cards
    /// are cleared here, then again together with conveyor and falling cards in
    /// CancelCardListCardsOnHand.
    /// </summary>
    private void NormalCardClickEvent()
    {
        //点击卡片时，回收铲子、手套
        if (cardState == CardState.可种植状态 && !(currentNeedSunPoint > SunManager.Instance.sunPoint))
        {
            PutShovelAndGloveBack();
            //在手天添加植物
            HandManager.Instance.AddPlantToHand(plantType);
            //其他的Card卡片取消选中效果
            for (int i = 0; i < CardUIManager.Instance.cardListUI.cardList.Count; i++)
            {
                CardUIManager.Instance.cardListUI.cardList[i].isThisCardOnHand = false;
            }
            //传送带、掉落的卡片也取消选中效果
            CancelCardListCardsOnHand();
            //开启选中效果
            isThisCardOnHand = true;
            //播放卡片选中的音效
            AudioManager.Instance.PlayChooseCardSfx();
        }
        else
        {
            //卡片冷却或者不够阳光，播放点击失败的音效
            AudioManager.Instance.PlayChooseCardFailSfx();
        }
    }
    #region 卡片状态相关（状态转换、状态更新）
    /// <summary>
    /// Gray without the mask means the cooldown is over and only the sun is short.
    /// </summary>
    private void TranslationToWaitingSun()
    {
        cardState = CardState.星光不足状态;
        cardLightImage.gameObject.SetActive(false);
        cardGrayImage.gameObject.SetActive(true);
        cardMaskImage.gameObject.SetActive(false);
    }
    private void TranslationToReady()
    {
        cardState = CardState.可种植状态;
        ShowLight();
    }
    private void TranslationToCooling()
    {
        cardState = CardState.冷却状态;
        // The timer restarts from the full cdTime, so the mask starts completely filled.
        cdTimer = cdTime;
        ShowGray();
    }
    //冷却状态中
    private void CoolingUpdate()
    {
        cdTimer -= Time.deltaTime;
        // With cdTime 2, after 0.5 s cdTimer is 1.5 and the fill is 0.75, shrinking to 0.
        cardMaskImage.fillAmount = cdTimer / cdTime;
        if (cdTimer <= 0f)
        {
            // Cooldown always ends in waiting-for-sun. WaitingSunUpdate moves the card to ready on
            // a later frame if the sun is enough.
            TranslationToWaitingSun();
        }
    }
    //等待阳光
    private void WaitingSunUpdate()
    {
        if (!(currentNeedSunPoint > SunManager.Instance.sunPoint))
        {
            TranslationToReady();
        }
    }
    //可种植状态中
    private void ReadyUpdate()
    {
        if (currentNeedSunPoint > SunManager.Instance.sunPoint)
        {
            TranslationToWaitingSun();
        }
        //如果鼠标点击生成之后转变为冷却状态
        if (HandManager.Instance.isGrowFromHand && isThisCardOnHand)
        {
            //手上的阳光数值 -= 所需阳光数值
            SunManager.Instance.SubSun(currentNeedSunPoint);
            TranslationToCooling();
            HandManager.Instance.isGrowFromHand = false;
            isThisCardOnHand = false;
        }
        //种植之后HandManager.Instance.currentPlantOnHand == null
        //视觉上体现种植时将卡片的边框选中效果关闭

        if (HandManager.Instance.currentPlantOnHand == null) isThisCardOnHand = false;
    }
    #endregion
    #endregion

    #region 传送带类型卡片
    /// <summary>
    /// Conveyor cards hide their cost. ConveyCardUpdate never checks sun or cooldown.
    /// </summary>
    public void TransToConveyCard()
    {
        cardType = CardType.传送带卡片;
        showNeedSunPoint.gameObject.SetActive(false);
    }
    
    private void ConveyCardUpdate()
    {
        //使用传送卡带时：卡片如果停止选中，回到Light样式；如果正在使用，销毁CardPrefab,数组删掉此卡
        if (HandManager.Instance.isGrowFromHand&& isThisCardOnHand)
        {
            HandManager.Instance.isGrowFromHand = false;
            isThisCardOnHand = false;
            // Removed from conveyCardList before pooling, so the list keeps no pooled card.
            CardUIManager.Instance.conveyCardListUI.conveyCardList.Remove(this);
            SelfDestroy();
        }

        //花园或者手套，植物被摧毁之后，关闭卡片选中效果
        if (HandManager.Instance.currentPlantOnHand == null)
        {
            isThisCardOnHand = false;
            ShowLight();
        }
    }
    private void ConveyCardClickEvent()
    {
        //点击卡片时，回收铲子、手套
        PutShovelAndGloveBack();
        //添加植物到手天
        HandManager.Instance.AddPlantToHand(plantType);
        //卡槽中的卡片取消选中效果
        CancelCardListCardsOnHand();
        //开启选中效果
        isThisCardOnHand = true;
        //播放卡片选中的音效
        AudioManager.Instance.PlayChooseCardSfx();
        // Gray here marks the card as picked. It reverts to light once the hand is empty.
        ShowGray();
    }
    #endregion

    #region 掉落类型卡片（种子雨、抛物线卡片）
    public void TransToFallCard()
    {
        cardType = CardType.掉落卡片;
        showNeedSunPoint.gameObject.SetActive(false);
        ShowLight();
    }
    private void FallCardUpdate()
    {
        //使用种子雨卡片时：卡片如果停止选中，回到Light样式；如果正在使用，销毁CardPrefab
        if (HandManager.Instance.isGrowFromHand && isThisCardOnHand)
        {
            HandManager.Instance.isGrowFromHand = false;
            isThisCardOnHand = false;
            SelfDestroy();
        }
        //花园或者手套，植物被摧毁之后，关闭卡片选中效果
        if (HandManager.Instance.currentPlantOnHand == null)
        {
            isThisCardOnHand = false;
            ShowLight();
        }
        //卡片闪烁相关部分
        //每帧减少生存时间
        flickerTimer -= Time.deltaTime;
        // Lifetime flickerTime is 30 s. From 15 s left a flicker with 0.7 s steps runs. From 5 s
        // left a second one with 0.35 s steps runs alongside it. At 0 the card is pooled.
        if (flickerTimer <= 15f)
        {
            if (!isFlickering)
            {
                isFlickering = true;
                StartCoroutine(DelayFlicker(flickerFrequency));
            }
            if(flickerTimer <= 5f)
            {
                if (!isQuickFlickering)
                {
                    isQuickFlickering = true;
                    StartCoroutine(DelayFlicker(flickerFrequency / 2f));
                }
                if (flickerTimer <= 0f)
                {
                    // Clearing isFlickering ends both DelayFlicker loops after their current wait.
                    isFlickering = false;
                    isQuickFlickering = false;
                    SelfDestroy();
                }
            }
        }
    }
    #region 转换为可使用状态的卡片方法（掉落卡片）
    public void InitSeedRainCard(Vector3 _startPos, float _targetPosY, float _moveDuration)
    {
        //用了垂直下落的卡片
        //1.改变值
        InitFallCard();
        //2.停止之前的移动动画
        //防止在cardUIManager中生成上次的卡片移动动画未结束，导致lossyScale的y值一直增大
        transform.DOKill();// 强制杀死动画
        transform.position = _startPos;
        // Keeps the x and y of _startPos and sets z to -1.
        transform.position = new Vector3(transform.position.x, transform.position.y, -1f);
        //3.垂直移动至Y高度
        transform.DOMoveY(_targetPosY, _moveDuration);
    }
    public void InitParabolaCard(Vector3 _createPos, float _moveDuration)
    {
        //用了抛物线下落的卡片
        //1.改变值
        InitFallCard();
        //2.抛物线移动到目标位置停住
        Utils.ParabolaMove(transform, _createPos, 0.3f, 0.7f, _moveDuration);
    }

    /// <summary>
    /// Resets lifetime and flicker flags, so a card reused from the pool starts a fresh 30 s.
    /// </summary>
    private void InitFallCard()
    {
        TransToFallCard();
        //保持世界位置，转移到CardUIManager下
        transform.SetParent(CardUIManager.Instance.transform, true);
        GetComponent<RectTransform>().localScale = new Vector2(1f, 1f) * 1.3f; //材质稍微变大一些
        flickerTimer = flickerTime;
        isQuickFlickering = false;
        isFlickering = false;
    }
    #endregion
    //通过开启协程来每隔变换明暗
    private IEnumerator DelayFlicker(float _flickerTime)
    {
        while (isFlickering)
        {
            cardLightImage.DOColor(Color.white, _flickerTime);
            yield return new WaitForSeconds(_flickerTime);
            cardLightImage.DOColor(new Color(0.5f, 0.5f, 0.5f), _flickerTime);
            yield return new WaitForSeconds(_flickerTime);
        }
    }
    private void FallCardClickEvent()
    {
        //点击卡片时，回收铲子、手套
        PutShovelAndGloveBack();
        //添加植物到手天
        HandManager.Instance.AddPlantToHand(plantType);
        //卡槽中的卡片取消选中效果
        CancelCardListCardsOnHand();
        //开启选中效果
        isThisCardOnHand = true;
        //播放卡片选中的音效
        AudioManager.Instance.PlayChooseCardSfx();
        //视觉上卡片变灰
        ShowGray();
    }
    //卡槽、传送带中的卡片和掉落的卡片（在CardUIManager下）取消选中效果，种下的植物只算在这张卡片上
    private void CancelCardListCardsOnHand()
    {
        // Both lists are checked for null before use, so either may be absent.
        if (CardUIManager.Instance.cardListUI != null)
            for (int i = 0; i < CardUIManager.Instance.cardListUI.cardList.Count; i++)
                CardUIManager.Instance.cardListUI.cardList[i].isThisCardOnHand = false;
        if (CardUIManager.Instance.conveyCardListUI != null)
            for (int i = 0; i < CardUIManager.Instance.conveyCardListUI.conveyCardList.Count; i++)
                CardUIManager.Instance.conveyCardListUI.conveyCardList[i].isThisCardOnHand = false;
        // Catches cards parented anywhere under CardUIManager, such as falling cards, that are in
        // neither list.
        foreach (Card card in CardUIManager.Instance.GetComponentsInChildren<Card>())
            card.isThisCardOnHand = false;
    }
    #endregion
    #region 公共方法
    //将卡片转换为彩色样式
    private void ShowLight()
    {
        cardLightImage.gameObject.SetActive(true);
        cardGrayImage.gameObject.SetActive(false);
        cardMaskImage.gameObject.SetActive(false);
    }
    //将状态转换为灰色样式
    private void ShowGray()
    {
        cardLightImage.gameObject.SetActive(false);
        cardGrayImage.gameObject.SetActive(true);
        // The mask is shown as well, so CoolingUpdate's fill is visible over the gray image.
        cardMaskImage.gameObject.SetActive(true);
    }
    #endregion
    #region 点击事件
    ///挂载到Button上点击事件
    public void OnClick()
    {
        //点击事件：进入游戏之后，更改铲子栏、手套栏、传送带的状态
        //1、点击卡片时，将铲子和手套回收
        //2、将卡片映射到手天上，此时代表玩家可以点击地图种植植物
        if (LVManager.Instance.isInGame) ClickEventInGame();
        //进入游戏之前，通过添加卡片到发射槽中
        else ClickEventBeforeGame();
    }
    private void ClickEventInGame()
    {
        switch (cardType)
        {
            case CardType.正常卡片:
                NormalCardClickEvent();
                break;
            case CardType.传送带卡片:
                ConveyCardClickEvent();
                break;
            case CardType.掉落卡片:
                FallCardClickEvent();
                break;
        }
    }
    private void ClickEventBeforeGame()
    {
        // canClick is false while this card's move tween runs, which blocks double moves.
        if (!canClick) return;
        // 1、未放入卡槽的卡片：点击卡片时，将卡片添加到可选卡牌栏
        if (!isInCardTrough && canBeChoose)
        {
            // AddCardToCardList moves a new pooled copy, not this card. isInCardTrough therefore
            // stays false here, and the next check cannot also fire on the same click.
            AddCardToCardList();
        }
        //2、已经放入卡槽的卡片：点击卡片时，将卡片移回可选卡牌栏
        if(isInCardTrough) ReturnCardToCardExcel();
    }
    private void PutShovelAndGloveBack()
    {
        if (CardUIManager.Instance.shovelUI != null && CardUIManager.Instance.shovelUI.gameObject.activeSelf)
        {
            //铲子放回
            if (CardUIManager.Instance.shovelUI.IsShovelInHand)
            {
                CardUIManager.Instance.shovelUI.IsShovelInHand = false;
            }
        }
        if (CardUIManager.Instance.gloveUI != null && CardUIManager.Instance.gloveUI.gameObject.activeSelf)
        {
            //手套放回
            if (CardUIManager.Instance.gloveUI.IsGloveInHand)
            {
                CardUIManager.Instance.gloveUI.IsGloveInHand = false;
            }
        }
    }
    #endregion
    #region 可用卡牌移动至卡槽
    public void AddCardToCardList()
    {
        //在卡槽没满的情况下允许添加植物卡片
        if (CardUIManager.Instance.cardListUI.currentCardsNum < CardUIManager.Instance.cardListUI.cardsTrougBgList.Count)
        {
            Card cardToTrough = PoolManager.Instance.GetObj(CardUIManager.Instance.GetPlantCardByPlantType(plantType)).GetComponent<Card>();
            cardNum--;
            if(cardNum<=0)
            {
                ShowGray();
                canBeChoose = false;
            }
            //播放音效
            AudioManager.Instance.PlayChooseCardBeforeGameSfx();
            cardToTrough.ShowLight();
            // Parented with worldPositionStays false, then placed exactly on the source card so
            // the move starts from there.
            cardToTrough.transform.SetParent(CardUIManager.Instance.cardChooseExcelUI.transform, false);
            cardToTrough.transform.localScale = new Vector3(1f, 1f, 1f);
            cardToTrough.transform.position = transform.position;//初始位置为预制体组合界面的位置
            CardUIManager.Instance.cardListUI.cardList.Add(cardToTrough);
            CardUIManager.Instance.cardListUI.currentCardsNum++;

            cardToTrough.canClick = false;//当前卡片不可被点击
            // The index is read after the increment. With 2 cards already in the trough the count
            // becomes 3, and the copy goes to slot index 2.
            Vector3 whereToGo = CardUIManager.Instance.cardListUI.cardsTrougBgList[CardUIManager.Instance.cardListUI.currentCardsNum - 1].transform.position;
            // 先移动出去  
            cardToTrough.transform.DOMove(whereToGo, moveDuration).SetEase(Ease.OutBack).OnComplete(() =>
            {
                //移动结束之后转移回CardUI上
                cardToTrough.transform.SetParent(CardUIManager.Instance.cardListUI.transform);
                cardToTrough.isInCardTrough = true;
                cardToTrough.canClick = true;//当前卡片可被点击
                CardUIManager.Instance.UpdateRockButton();
            });
        }
    }
    public void ReturnCardToCardExcel() 
    {
        // Nothing happens if no matching excel card is found.
        Card defaultCard = GetDefaultCardFromCardsExcel(this);
        if (defaultCard != null)
        {
            Vector3 nowPosition = transform.position;
            transform.SetParent(CardUIManager.Instance.cardChooseExcelUI.transform, false);
            // Restores the world position, which SetParent with false would otherwise change.
            transform.position = nowPosition;
            AudioManager.Instance.PlayChooseCardBeforeGameSfx();

            //从列表中删除并更新位置
            CardUIManager.Instance.cardListUI.cardList.Remove(this);
            CardUIManager.Instance.cardListUI.currentCardsNum--;

            // Runs after the removal, so the remaining cards close the gap by sliding to slot i
            // for list index i.
            UpdateCardList();
            
            canClick = false;//当前卡片不可被点击

            // 移动回原位并在回调中执行收尾逻辑
            transform.DOMove(defaultCard.transform.position, moveDuration).SetEase(Ease.OutBack)
                .OnComplete(() =>
                {
                    defaultCard.ShowLight();
                    defaultCard.canBeChoose = true;
                    // Returning gives the excel card back one copy and makes it selectable again.
                    defaultCard.cardNum++;
                    isInCardTrough = false;
                    canClick = true;//当前卡片可被点击
                    canBeChoose = true;
                    //对象池中回收
                    PoolManager.Instance.PushObj(CardUIManager.Instance.GetPlantCardByPlantType(plantType), gameObject);
                });
        }
    }
    /// <summary>
    /// The list searched is chosen by this card's cardQualityType and matched on _card.plantType.
    /// The last match wins, and the result is null if nothing matches or the quality is another
    /// value.
    /// </summary>
    private Card GetDefaultCardFromCardsExcel(Card _card)
    {
        Card card = null;
        if (cardQualityType == PlantQualityType.基础植物)
        {
            for (int i = 0; i < CardUIManager.Instance.cardChooseExcelUI.allWhitePlantCardsExcel.Count; i++)
            {
                if (CardUIManager.Instance.cardChooseExcelUI.allWhitePlantCardsExcel[i].plantType == _card.plantType)
                    card = CardUIManager.Instance.cardChooseExcelUI.allWhitePlantCardsExcel[i];
            }
        }
        if (cardQualityType == PlantQualityType.随机植物)
        {
            for (int i = 0; i < CardUIManager.Instance.cardChooseExcelUI.allGreenPlantCardsExcel.Count; i++)
            {
                if (CardUIManager.Instance.cardChooseExcelUI.allGreenPlantCardsExcel[i].plantType == _card.plantType)
                    card = CardUIManager.Instance.cardChooseExcelUI.allGreenPlantCardsExcel[i];

            }
        }
        if (cardQualityType == PlantQualityType.稀有植物)
        {
            for (int i = 0; i < CardUIManager.Instance.cardChooseExcelUI.allPurplePlantCardsExcel.Count; i++)
            {
                if (CardUIManager.Instance.cardChooseExcelUI.allPurplePlantCardsExcel[i].plantType == _card.plantType)
                    card = CardUIManager.Instance.cardChooseExcelUI.allPurplePlantCardsExcel[i];
            }
        }
        return card;
    }
    private void UpdateCardList()
    {
        for (int i = 0; i < CardUIManager.Instance.cardListUI.cardList.Count; i++)
        {
            // Only cards away from their slot are tweened.
            if (CardUIManager.Instance.cardListUI.cardList[i].transform.position != CardUIManager.Instance.cardListUI.cardsTrougBgList[i].transform.position)
            {
                CardUIManager.Instance.cardListUI.cardList[i].transform.DOMove(CardUIManager.Instance.cardListUI.cardsTrougBgList[i].transform.position, 0.3f)
                    .SetEase(Ease.OutBack);
            }
        }
        CardUIManager.Instance.UpdateRockButton();
    }
    #endregion
    #region 夜晚技能
    public void DisableCard()
    {
        // 静默状态 has no case in NormalCardUpdate, so the card freezes apart from its cost text.
        cardState = CardState.静默状态;
    }
    public void EnableCard()
    {
        TranslationToCooling();
        // Overrides the cdTime set just above. With defaultCdTimer 1 and cdTime 2 the mask starts
        // half full.
        cdTimer = defaultCdTimer;
    }
    #endregion
    private void SelfDestroy()
    {
        //远离视线
        transform.position = new Vector3(-11, 5f);
        //返回对象池
        PoolManager.Instance.PushObj(CardUIManager.Instance.GetPlantCardByPlantType(plantType), gameObject);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (cardState == CardState.可种植状态)
            transform.localScale = new Vector2(1.05f, 1.05f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (cardState == CardState.可种植状态)
            transform.localScale = new Vector2(1f, 1f);
    }
}
