/*
 * Builds three pre-game card tables (white, green and purple) from pooled background slots and
 * pooled cards. It then shows or hides each card according to the per-table unlock flags held by
 * AdventureManager. Start runs these steps in a fixed order: slots and cards are created first,
 * because the unlock passes index straight into the card lists; then the white table is shown and
 * the buttons are wired. The tab buttons switch which table object in allCardExcelList is active.
 * The confirm button closes the panel and locks card clicks, and the repeat button re-adds the
 * previous round's plant types after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CardChooseExcelUI : MonoBehaviour
{
    /// <summary>
    /// Number of background slots made for this table; it must be at least the matching can-choose
    /// count, because card i is parented into slot i.
    /// </summary>
    [Header("白卡列表")]
    [Tooltip("白卡背景数")]
    public int whiteCardBgNum;       // 选卡背景数
    /// <summary>
    /// Number of cards taken from the front of the config list; each index below it must exist both
    /// in the config card list and in the slot list.
    /// </summary>
    [Tooltip("当前有多少卡片可供选择")]
    public int currentWhiteCardsCanChooseNum;     // 当前能选的卡片数
    /// <summary>
    /// Filled in Start in config order, so index i here is slot i and also unlock flag i.
    /// </summary>
    [HideInInspector]
    [Tooltip("位于卡片表格中的所有白卡")]
    public List<Card> allWhitePlantCardsExcel;      // 当前所有可选的卡牌

    [Header("绿卡列表")]
    [Tooltip("绿卡背景数")]
    public int greenCardBgNum;       // 选卡背景数
    [Tooltip("当前有多少绿卡可供选择")]
    public int currentGreenCardsCanChooseNum;     // 当前能选的卡片数
    [HideInInspector]
    [Tooltip("位于卡片表格中的所有绿卡")]
    public List<Card> allGreenPlantCardsExcel;      // 当前所有可选的卡牌

    [Header("紫卡列表")]
    [Tooltip("紫卡背景数")]
    public int purpleCardBgNum;       // 选卡背景数
    [Tooltip("当前有多少紫卡可供选择")]
    public int currentPurplrCardsCanChooseNum;     // 当前能选的卡片数
    [HideInInspector]
    [Tooltip("位于卡片表格中的所有紫卡")]
    public List<Card> allPurplePlantCardsExcel;      // 当前所有可选的卡牌

    /// <summary>
    /// Needs at least three tab objects: index 0 is white, 1 is green and 2 is purple. The builders
    /// parent slots into them and the show methods toggle them.
    /// </summary>
    [Header("所有列表")]
    public List<GameObject> allCardExcelList = new List<GameObject>();

    [Header("按键区")]
    [Tooltip("显示白卡列表按键")]
    public Button showWhiteCardExcelButton;
    [Tooltip("显示绿卡列表按键")]
    public Button showGreenCardExcelButton;
    [Tooltip("显示紫卡列表按键")]
    public Button showPurpleCardExcelButton;
    [Tooltip("一起摇滚吧按键")]
    public Button rockTogetherButton;
    [Tooltip("重选上次卡片按键")]
    public Button chooseLastCardButton;


    [HideInInspector]
    [Tooltip("选卡背景图片列表")]
    public List<GameObject> whiteCardChooseBgList = new List<GameObject>();
    [HideInInspector]
    [Tooltip("绿卡背景图片列表")]
    public List<GameObject> greenCardChooseBgList = new List<GameObject>();
    [HideInInspector]
    [Tooltip("紫卡背景图片列表")]
    public List<GameObject> purpleCardChooseBgList = new List<GameObject>();


    /// <summary>
    /// The unlock passes read allWhitePlantCardsExcel and the other lists by index, so the builders
    /// must run before them.
    /// </summary>
    void Start()
    {
        AddWhiteCardsBgAndCards();
        AddGreenCardsBgAndCards();
        AddPurpleCardsBgAndCards();
        LoadWhiteCardsInExcel();
        LoadGreenCardsInExcel();
        LoadPurpleCardsInExcel();
        OnShowWhiteCardExcel();
        GetButtonFunction();
    }

    /// <summary>
    /// 初始化白卡表格
    /// </summary>
    void AddWhiteCardsBgAndCards()
    {
        // Pooled slots are added under tab 0 and named by index, so the hierarchy order matches
        // the list order.
        for (int i = 0; i < whiteCardBgNum; i++)
        {
            GameObject temp = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.cardBg);
            // Passing false keeps the slot's local layout values relative to the tab instead of
            // its previous world position.
            temp.transform.SetParent(allCardExcelList[0].transform, false);
            temp.name = "白卡背景" + i.ToString();
            whiteCardChooseBgList.Add(temp);
        }

        for (int i = 0; i < currentWhiteCardsCanChooseNum; i++)
        {
            // Each card is a pooled copy of config entry i, placed in slot i at local zero so it
            // sits centred in that slot.
            Card temp = PoolManager.Instance.GetObj(GameManager.Instance.CardConf.allWhitePlantsCardList[i]).GetComponent<Card>();
            temp.transform.SetParent(whiteCardChooseBgList[i].transform, false);
            temp.transform.localPosition = Vector2.zero;
            allWhitePlantCardsExcel.Add(temp);
        }

    }
    /// <summary>
    /// Same steps as the white builder, using tab 1 and the green config list.
    /// </summary>
    void AddGreenCardsBgAndCards()
    {
        for (int i = 0; i < greenCardBgNum; i++)
        {
            GameObject temp = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.cardBg);
            temp.transform.SetParent(allCardExcelList[1].transform, false);
            temp.name = "绿卡背景" + i.ToString();
            greenCardChooseBgList.Add(temp);
        }

        for (int i = 0; i < currentGreenCardsCanChooseNum; i++)
        {
            Card temp = PoolManager.Instance.GetObj(GameManager.Instance.CardConf.allGreenPlantsCardList[i]).GetComponent<Card>();
            temp.transform.SetParent(greenCardChooseBgList[i].transform, false);
            temp.transform.localPosition = Vector2.zero;
            allGreenPlantCardsExcel.Add(temp);
        }
    }
    /// <summary>
    /// Same steps as the white builder, using tab 2 and the purple config list.
    /// </summary>
    void AddPurpleCardsBgAndCards()
    {
        for (int i = 0; i < purpleCardBgNum; i++)
        {
            GameObject temp = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.cardBg);
            temp.transform.SetParent(allCardExcelList[2].transform, false);
            temp.name = "紫卡背景" + i.ToString();
            purpleCardChooseBgList.Add(temp);
        }

        for (int i = 0; i < currentPurplrCardsCanChooseNum; i++)
        {
            Card temp = PoolManager.Instance.GetObj(GameManager.Instance.CardConf.allPurplePlantsCardList[i]).GetComponent<Card>();
            temp.transform.SetParent(purpleCardChooseBgList[i].transform, false);
            temp.transform.localPosition = Vector2.zero;
            allPurplePlantCardsExcel.Add(temp);
        }
    }

    /// <summary>
    /// 加载白卡表格中的卡片解锁情况
    /// </summary>
    private void LoadWhiteCardsInExcel()
    {
        // Card 0 is always shown whatever its flag says; only the cards from index 1 on follow the
        // unlock list.
        allWhitePlantCardsExcel[0].gameObject.SetActive(true);
        for (int i = 1; i < allWhitePlantCardsExcel.Count; i++)
        {
            // Pads the saved flags with false up to the table size so flag i is in range. For
            // example, 10 cards and 7 flags add 3 false entries, leaving the last three cards
            // hidden. After the first pass the counts match and this check does nothing.
            if (AdventureManager.Instance.isWhiteCardUnlockList.Count < allWhitePlantCardsExcel.Count)
            {
                int differenceNum = allWhitePlantCardsExcel.Count - AdventureManager.Instance.isWhiteCardUnlockList.Count;
                for (int j = 0; j < differenceNum; j++)
                {
                    AdventureManager.Instance.isWhiteCardUnlockList.Add(false);
                }
            }

            if (AdventureManager.Instance.isWhiteCardUnlockList[i]) allWhitePlantCardsExcel[i].gameObject.SetActive(true);
            else allWhitePlantCardsExcel[i].gameObject.SetActive(false);
        }

    }
    private void LoadGreenCardsInExcel()
    {
        allGreenPlantCardsExcel[0].gameObject.SetActive(true);
        for (int i = 1; i < allGreenPlantCardsExcel.Count; i++)
        {
            // Green flags are read without padding, so the green unlock list needs an entry for
            // every card index.
            if (AdventureManager.Instance.isGreenCardUnlockList[i]) allGreenPlantCardsExcel[i].gameObject.SetActive(true);
            else allGreenPlantCardsExcel[i].gameObject.SetActive(false);
        }

    }
    private void LoadPurpleCardsInExcel()
    {
        // Loads saved adventure data before the purple flags are read.
        AdventureManager.Instance.Load();
        allPurplePlantCardsExcel[0].gameObject.SetActive(true);
        for (int i = 1; i < allPurplePlantCardsExcel.Count; i++)
        {
            if (AdventureManager.Instance.isPurpleCardUnlockList.Count < allPurplePlantCardsExcel.Count)
            {
                int differenceNum = allPurplePlantCardsExcel.Count - AdventureManager.Instance.isPurpleCardUnlockList.Count;
                for (int j = 0; j < differenceNum; j++)
                {
                    AdventureManager.Instance.isPurpleCardUnlockList.Add(false);
                }
            }

            if (AdventureManager.Instance.isPurpleCardUnlockList[i]) allPurplePlantCardsExcel[i].gameObject.SetActive(true);
            else allPurplePlantCardsExcel[i].gameObject.SetActive(false);
        }
        if (LVManager.Instance.LevelModeType == LevelModeType.挑战模式)
        {
            // With three levels per card, levelNum 7 gives 7 / 3 + 1 = 3, so purple card 3 is
            // shown on top of its unlock flag.
            ShowChallengeCard(LVManager.Instance.levelNum / 3 + 1);
        }
    }

    /// <summary>
    /// 显示挑战模式中解锁的卡片
    /// </summary>
    /// <param name="_lvNum"></param>
    void ShowChallengeCard(int _lvNum)
    {
        // For _lvNum 3 the range is levels 6 to 8. Since the caller derives _lvNum from levelNum,
        // levelNum 7 lies inside that range.
        if (LVManager.Instance.levelNum >= _lvNum * 3 - 3 && LVManager.Instance.levelNum < _lvNum * 3)
            allPurplePlantCardsExcel[_lvNum].gameObject.SetActive(true);
    }
    void HideAllCardExcelList()
    {
        // Every tab method calls this first, so exactly one table is active after a switch.
        for (int i = 0; i < allCardExcelList.Count; i++)
        {
            allCardExcelList[i].SetActive(false);
        }
    }
    void GetButtonFunction()
    {
        // Listeners are added once from Start; calling this again would add each handler a second
        // time.
        showWhiteCardExcelButton.onClick.AddListener(OnShowWhiteCardExcel);
        showGreenCardExcelButton.onClick.AddListener(OnShowGreenCardExcel);
        showPurpleCardExcelButton.onClick.AddListener(OnShowPurpleCardExcel);
        rockTogetherButton.onClick.AddListener(OnCameraRetrun);
        chooseLastCardButton.onClick.AddListener(OnChooseLastCard);
    }
    public void OnShowWhiteCardExcel()
    {
        HideAllCardExcelList();
        allCardExcelList[0].SetActive(true);
        AudioManager.Instance.PlayChooseCardBeforeGameSfx();
    }
    public void OnShowGreenCardExcel()
    {
        HideAllCardExcelList();
        allCardExcelList[1].SetActive(true);
        AudioManager.Instance.PlayChooseCardBeforeGameSfx();
    }
    public void OnShowPurpleCardExcel()
    {
        HideAllCardExcelList();
        allCardExcelList[2].SetActive(true);
        AudioManager.Instance.PlayChooseCardBeforeGameSfx();
    }

    /// <summary>
    /// 让摄像机返回
    /// </summary>
    public void OnCameraRetrun()
    {
        // Closing also locks clicks on the cards in CardUIManager's card list and on the white
        // table reached through CardUIManager, then hides this panel with a slide.
        LVManager.Instance.CameraBack();
        AudioManager.Instance.PlayChooseCardBeforeGameSfx();
        for (int i = 0; i < CardUIManager.Instance.cardListUI.cardList.Count; i++)
            CardUIManager.Instance.cardListUI.cardList[i].canClick = false;
        for (int i = 0; i < CardUIManager.Instance.cardChooseExcelUI.allWhitePlantCardsExcel.Count; i++)
            CardUIManager.Instance.cardChooseExcelUI.allWhitePlantCardsExcel[i].canClick = false;
        CardUIManager.Instance.cardListUI.DisableCardList();
        HideCardChooseExcelUI();
        // Runs after the clicks are locked and the slide has started.
        CardUIManager.Instance.RecordLastPlantCard();
    }


    /// <summary>
    /// 上一把卡片按钮绑定
    /// </summary>
    public void OnChooseLastCard()
    {
        // The button is disabled until the coroutine ends, so a second press cannot start another
        // one while the first is waiting.
        CardUIManager.Instance.ClearCardList();
        chooseLastCardButton.enabled = false;
        StartCoroutine(DelayChooseLastCard());
    }
    private IEnumerator DelayChooseLastCard()
    {
        // Waits 0.32 seconds after the clear before re-adding any card.
        yield return new WaitForSeconds(0.32f);
        // For each saved plant type, each table is searched for the first card that is shown,
        // still clickable and of that type. break stops after one match per table, but a type
        // found in several tables is added once from each of them.
        for (int i = 0; i < AdventureManager.Instance.lastPlantCardList.Count; i++)
        {

            for (int j = 0; j < allWhitePlantCardsExcel.Count; j++)
            {
                if (allWhitePlantCardsExcel[j].gameObject.activeSelf && allWhitePlantCardsExcel[j].canClick && allWhitePlantCardsExcel[j].plantType == AdventureManager.Instance.lastPlantCardList[i])
                {
                    allWhitePlantCardsExcel[j].AddCardToCardList();
                    break;
                }
            }
            for (int j = 0; j < allGreenPlantCardsExcel.Count; j++)
            {
                if (allGreenPlantCardsExcel[j].gameObject.activeSelf && allGreenPlantCardsExcel[j].canClick && allGreenPlantCardsExcel[j].plantType == AdventureManager.Instance.lastPlantCardList[i])
                {
                    allGreenPlantCardsExcel[j].AddCardToCardList();
                    break;
                }
            }
            for (int j = 0; j < allPurplePlantCardsExcel.Count; j++)
            {
                if (allPurplePlantCardsExcel[j].gameObject.activeSelf && allPurplePlantCardsExcel[j].canClick && allPurplePlantCardsExcel[j].plantType == AdventureManager.Instance.lastPlantCardList[i])
                {
                    allPurplePlantCardsExcel[j].AddCardToCardList();
                    break;
                }
            }

        }
        // Turned back on only after every saved type has been handled.
        chooseLastCardButton.enabled = true;
    }

    /// <summary>
    /// 显示选卡表格并进入镜头
    /// </summary>
    public void ShowCardChooseExcelUI()
    {
        // The panel is activated before the tween so the slide up to local Y -70 is visible.
        gameObject.SetActive(true);
        transform.DOLocalMoveY(-70, 0.5f);
    }
    public void HideCardChooseExcelUI()
    {
        // Deactivation waits for the 0.5 second slide down to finish, so the panel is seen
        // leaving.
        transform.DOLocalMoveY(-1010, 0.5f).OnComplete(() => gameObject.SetActive(false));  // 运动完毕后隐藏
    }




}
