/*
 * Drives a battle's card-slot UI according to the level type held by LVManager. On Start it
 * refreshes the sun text for the level types that show it, disables the rock button in normal
 * games, and hides the shovel, glove and third prop. EnableCardList later shows the unlocked props
 * when battle starts, and DisableCardList locks the slots when it ends. Cards are taken from the
 * pool using CardConf prefabs and seated in cardListUI's slot backgrounds, either drawn at random
 * per category or copied from lockCardList. The class also maps plant types to card prefabs,
 * toggles the rock button, returns cards to the choice table and saves the cards of the last
 * battle.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// 卡片选择UI管理器
/// </summary>
public class CardUIManager : MonoBehaviour
{
    public TextMeshProUGUI sunPointText; //阳光值文字UI（UGUI）

    /// <summary>
    /// Holds whatever CalcSunPointTextPosition last stored and stays at its default until that
    /// method is called.
    /// </summary>
    [HideInInspector]
    public Vector3 sunPointTextPos;    //阳光文本位置

    [Header("种子雨卡片列表")]
    public List<Card> seedRainCardList = new List<Card>(); //种子雨战斗的卡片UI列表

    [Header("正常选卡卡槽")]
    [Tooltip("选卡槽")]
    public CardListUI cardListUI;   //卡片列表UI

    [Tooltip("选卡列表")]
    public CardChooseExcelUI cardChooseExcelUI; //卡片选择表格UI

    [Header("锁定卡片列表")]
    public List<Card> lockCardList = new List<Card>(); //锁定卡片战斗的卡片UI列表

    [Header("道具栏")]
    [Tooltip("铲子UI")]
    public ShovelUI shovelUI;   //铲子UI

    [Tooltip("手套UI")]
    public GloveUI gloveUI;     //手套UI
    
    [Tooltip("道具3")]
    public GameObject prop3UI; //道具3UI

    [Header("传送带卡槽")]
    public ConveyCardListUI conveyCardListUI; //传送带卡片卡槽

    #region 单例模式
    public static CardUIManager Instance { get; private set; }
    #endregion

    private void Awake()
    {
        //单例模式赋值
        Instance = this;
    }

    private void Start()
    {
        // In normal games the rock button starts off and stays off until UpdateRockButton sees
        // cards in the slot.
        if (LVManager.Instance.levelType == LevelType.正常游戏)
        {
            UpdateSunPointText();
            cardChooseExcelUI.rockTogetherButton.enabled = false;
            cardChooseExcelUI.rockTogetherButton.interactable = false;
        }

        // Level types other than these three do not refresh the sun text here.
        if (LVManager.Instance.levelType == LevelType.斗转星移游戏 || LevelType.锁定卡片游戏 == LVManager.Instance.levelType)
        {
            UpdateSunPointText();
        }
        // Props are hidden at start for every level type. They are shown again only by
        // EnableCardList, according to the unlock flags.
        shovelUI.gameObject.SetActive(false);
        gloveUI.gameObject.SetActive(false);
        prop3UI.SetActive(false);
    }

    /// <summary>
    /// 更新阳光值文字内容
    /// </summary>
    public void UpdateSunPointText()
    {
        // Reads sunPoint at call time, so it must be called again after every change of the sun
        // value for the text to stay current.
        sunPointText.text = SunManager.Instance.sunPoint.ToString();
    }

    /// <summary>
    /// 获取垂直摇摆阳光值文本UI坐标
    /// </summary>
    public Vector3 GetSunPointTextPos()
    {
        return sunPointTextPos;
    }

    /// <summary>
    /// 计算垂直摇摆阳光值文本UI坐标
    /// </summary>
    public void CalcSunPointTextPosition()
    {
        sunPointTextPos = sunPointText.transform.position;
    }

    /// <summary>
    /// 通过植物类型获取植物卡片游戏物体（同种类型卡片不同怪咖只取前者）
    /// </summary>
    public GameObject GetPlantCardByPlantType(PlantType _plantType)
    {
        // Indices are fixed positions in the CardConf lists, so reordering or shortening those
        // lists changes which card comes back or causes an out-of-range error. Unlisted types
        // return null. Example: 小熊菇 maps to entry 5 of allWhitePlantsCardList.
        switch (_plantType)
        {
            case PlantType.平方射手:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[0];
            case PlantType.水瓶葵:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[1];
            case PlantType.双子樱桃:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[2];
            case PlantType.巨蟹坚果:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[3];
            case PlantType.天龙地雷:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[4];
            case PlantType.小熊菇:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[5];
            case PlantType.大熊菇:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[6];
            case PlantType.处女菇:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[7];
            case PlantType.魔法天蝎:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[8];
            case PlantType.寒冰仙后:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[9];
            case PlantType.狮子花:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[10];
            case PlantType.双发仙王:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[11];
            case PlantType.天秤树桩:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[12];
            case PlantType.白羊桃:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[13];
            case PlantType.金牛窝瓜:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[14];
            case PlantType.摩羯仙人:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[15];
            case PlantType.双鱼莲叶:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[16];
            case PlantType.牧夫菇:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[17];
            case PlantType.猎犬水草:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[18];
            case PlantType.天炉辣椒:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[19];
            case PlantType.小犬地刺:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[20];
            case PlantType.盾牌高坚:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[21];
            case PlantType.北冕咖啡:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[22];
            case PlantType.双向巨蛇:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[23];
            case PlantType.海豚菇:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[24];
            case PlantType.天坛路灯:
                return GameManager.Instance.CardConf.allWhitePlantsCardList[25];
            case PlantType.彩虹模仿者:
                return GameManager.Instance.CardConf.allGreenPlantsCardList[0];
            case PlantType.随机盒子:
                return GameManager.Instance.CardConf.allGreenPlantsCardList[1];
            case PlantType.黄道盒子:
                return GameManager.Instance.CardConf.allGreenPlantsCardList[2];
            case PlantType.空间鳄梨:
                return GameManager.Instance.CardConf.allPurplePlantsCardList[0];
            case PlantType.神射手:
                return GameManager.Instance.CardConf.allPurplePlantsCardList[1];
            case PlantType.月灵水瓶:
                return  GameManager.Instance.CardConf.allPurplePlantsCardList[2];
            case PlantType.舰莲双鱼:
                return GameManager.Instance.CardConf.allPurplePlantsCardList[3];
            case PlantType.巨蟹坚果保龄球:
                return GameManager.Instance.CardConf.allBowlingCardList[0];
            case PlantType.爆炸坚果保龄球:
                return GameManager.Instance.CardConf.allBowlingCardList[1];
            default:
                return null;
        }
    }

    /// <summary>
    /// 添加卡片到列表 （除了开局自带的2张14天威）
    /// </summary>
    public void AddSpecialCardToList()
    {
        // Does nothing when there is no card slot, or for level types other than the two handled
        // below.
        if (cardListUI != null)
        {
            if (LVManager.Instance.levelType == LevelType.斗转星移游戏)
            {
                // Slots are filled in a fixed order: one produce, one ashes, one defense and one
                // green card, then three shooter cards, then five cards from the full plant list.
                // That makes twelve slots, indices 0 to 11, so cardsTrougBgList needs at least
                // twelve entries.
                int cardListOrderNum = 0;
                AddCardByList(GameManager.Instance.CardConf.allProducePlantCardList, cardListOrderNum);
                cardListOrderNum++;
                AddCardByList(GameManager.Instance.CardConf.allAshesPlantCardList, cardListOrderNum);
                cardListOrderNum++;
                AddCardByList(GameManager.Instance.CardConf.allDefensePlantCardList, cardListOrderNum);
                cardListOrderNum++;
                AddCardByList(GameManager.Instance.CardConf.allGreenPlantsCardList, cardListOrderNum);
                cardListOrderNum++;
                // Draws are independent, so the same shooter card can appear in more than one of
                // these three slots.
                AddCardByList(GameManager.Instance.CardConf.allShootPlantCardList, cardListOrderNum);
                cardListOrderNum++;
                AddCardByList(GameManager.Instance.CardConf.allShootPlantCardList, cardListOrderNum);
                cardListOrderNum++;
                AddCardByList(GameManager.Instance.CardConf.allShootPlantCardList, cardListOrderNum);
                cardListOrderNum++;
                for (int i = 0; i < 5; i++)
                {
                    AddCardByList(GameManager.Instance.CardConf.allPlantCardList, cardListOrderNum);
                    cardListOrderNum++;
                }
            }
            else if (LVManager.Instance.levelType == LevelType.锁定卡片游戏)
            {
                // Each locked card goes into the slot with its own index, so lockCardList must not
                // be longer than the slot background list.
                for (int i = 0; i < lockCardList.Count; i++)
                {
                    AddLockCardToList(lockCardList[i], i);
                }
            }
        }
    }

    private void AddCardByList(List<GameObject> _cardList, int _cardListOrderNum)
    {
        // Random.Range with int arguments excludes the upper bound, so index lies between 0 and
        // Count-1. An empty list makes the indexing below throw.
        int index = Random.Range(0, _cardList.Count);
        var card = PoolManager.Instance.GetObj(_cardList[index]).GetComponent<Card>();
        // Each call appends to cardList and uses the slot index it is given, so with ascending
        // indices the list order matches the slot order.
        cardListUI.cardList.Add(card); //加到卡片列表中
        // SetParent keeps the world position by default, so the local position and scale are reset
        // afterwards to centre the card at unit scale in its slot.
        card.transform.SetParent(cardListUI.cardsTrougBgList[_cardListOrderNum].transform); //在槽位内
        card.transform.localPosition = Vector3.zero;
        card.transform.localScale = new Vector3(1, 1, 1);
    }

    private void AddLockCardToList(Card _cardToAdd, int _cardListOrderNum)
    {
        // The entry in lockCardList serves only as the prefab handed to the pool; the card
        // actually placed is the object the pool returns.
        var cardUI = PoolManager.Instance.GetObj(_cardToAdd.gameObject).GetComponent<Card>();
        cardListUI.cardList.Add(cardUI);
        cardUI.transform.SetParent(cardListUI.cardsTrougBgList[_cardListOrderNum].transform);
        cardUI.transform.localPosition = Vector3.zero;
        cardUI.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// 改变卡片槽位显示状态
    /// </summary>
    public void ShowCardListAndCardExcel()
    {
        cardListUI.ShowCardList();
        cardChooseExcelUI.ShowCardChooseExcelUI();
    }

    /// <summary>
    /// 战斗开始时，允许操作卡片卡槽内的卡片和道具
    /// </summary>
    public void EnableCardList()
    {
        // A conveyor slot is enabled only when cardListUI is unassigned; if both are set, only the
        // normal slot is enabled.
        if(cardListUI != null)
            cardListUI.EnableCardList();
        else if (conveyCardListUI != null)
            conveyCardListUI.EnableCardList();
        // Each prop is shown only if its unlock flag in AdventureManager is set. Locked props stay
        // hidden from Start.
        if (AdventureManager.Instance.isShovelUnlock)
            shovelUI.gameObject.SetActive(true);
        if (AdventureManager.Instance.isGloveUnlock)
            gloveUI.gameObject.SetActive(true);
        if (AdventureManager.Instance.isProp3Unlock)
            prop3UI.SetActive(true);

        //战斗开始时，种子雨在UI.Canvas级： 解决种子雨卡片上面的“种子雨”三个字会挡住种子雨卡片 
        //其余战斗在卡槽级： 解决卡片的遮罩能遮住植物（天气卡片例外）
        if (LVManager.Instance.levelType != LevelType.种子雨游戏)
        {
            // The name is matched as a string, so it must match a sorting layer defined in the
            // project.
            this.GetComponent<Canvas>().sortingLayerName = "卡槽";
        }
    }

    /// <summary>
    /// 战斗结束时，禁止操作卡片卡槽内的卡片和道具
    /// </summary>
    public void DisableCardList()
    {
        // Seed rain and any other unlisted level type leave their slots as they are.
        if (LVManager.Instance.levelType == LevelType.正常游戏 || LevelType.斗转星移游戏 == LVManager.Instance.levelType || LevelType.锁定卡片游戏 == LVManager.Instance.levelType)
        {
            if (cardListUI != null)
                cardListUI.DisableCardList();
        }
        else if (LVManager.Instance.levelType == LevelType.传送带游戏)
        {
            if (conveyCardListUI != null)
                conveyCardListUI.DisableCardList();
        }
    }

    /// <summary>
    /// 更新摇一摇按钮状态
    /// </summary>
    public void UpdateRockButton()
    {
        // An empty slot disables the button, and any nonzero card count enables it.
        if (cardListUI.cardList.Count == 0)
        {
            cardChooseExcelUI.rockTogetherButton.enabled = false;
            cardChooseExcelUI.rockTogetherButton.interactable = false;
        }
        else if (cardListUI.cardList.Count >= 0)
        {
            cardChooseExcelUI.rockTogetherButton.enabled = true;
            cardChooseExcelUI.rockTogetherButton.interactable = true;
        }
    }

    /// <summary>
    /// 在点击摇一摇、开始战斗按钮时，清空卡槽，并把卡片归还到选卡表格中
    /// </summary>
    public void ClearCardList()
    {
        // Walking from the last index down means a removal of the current card from cardList
        // during the call would not shift any card still to be visited.
        for (int i = cardListUI.cardList.Count - 1; i >= 0; i--) //后往前清除
        {
            cardListUI.cardList[i].ReturnCardToCardExcel();
        }
    }

    /// <summary>
    /// 在地图中记录上一场游戏种植的植物卡片
    /// </summary>
    public void RecordLastPlantCard()
    {
        // A new list replaces the previous record on each call, so only the latest battle's cards
        // are kept, in slot order, before saving.
        AdventureManager.Instance.lastPlantCardList = new List<PlantType>();
        for (int i = 0; i < cardListUI.cardList.Count; i++)
        {
            AdventureManager.Instance.lastPlantCardList.Add(cardListUI.cardList[i].plantType);
        }
        AdventureManager.Instance.Save();
    }
}
