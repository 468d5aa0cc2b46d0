/*
 * Shows the end-of-level reward screen and records progress when a level is won.
 * ShowRewardInformation is the entry point: it reads the mode and level from LVManager and grows
 * AdventureManager's progress lists so the level index is in range. It then picks the first-clear
 * panel or the cup panel from the flag as it stood before this win, and calls
 * SaveAdventureSchedule, which sets the flags, unlocks items and calls Save. GetRewardByLvNum and
 * GetCupReward map a level number to a Reward from RewardConf. Both panels' buttons end the scene,
 * going either to the mode's menu or to the next scene in build order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Random = UnityEngine.Random;

public class RewardManager : MonoBehaviour
{
    #region 单例
    public static RewardManager Instance { get; private set; }

    private void Awake()
    {
        // Each Awake overwrites Instance, so the last RewardManager to wake in a scene is the one
        // other scripts reach.
        Instance = this;
    }
    #endregion

    /// <summary>
    /// Panel shown after an adventure or challenge level is cleared for the first time; hidden in
    /// Start.
    /// </summary>
    public GameObject rewardInformation;
    /// <summary>
    /// Panel shown on a repeat clear or after any 迷你游戏 level; hidden in Start.
    /// </summary>
    public GameObject cupRewardInformation;
    [Tooltip("战利品界面返回选关界面按键")]
    public Button backChooseLvButton1;
    [Tooltip("战利品界面下一关按键")]
    public Button nextLvButton1;
    [Tooltip("奖杯界面返回选关界面按键")]
    public Button backChooseLvButton2;
    [Tooltip("奖杯界面下一关按键")]
    public Button nextLvButton2;

    void Start()
    {
        // Both panels start hidden, so only ShowRewardInformation can reveal one.
        rewardInformation.SetActive(false);
        cupRewardInformation.SetActive(false);
        // Listeners are added once here; a second call would make each click run its handler
        // twice.
        GetButtonFunction();
    }

    //根据关卡序号返回奖励对象
    public Reward GetRewardByLvNum(int _LvNum)
    {
        // Adventure levels 1 to 30 each map to one Reward, with 9, 19 and 29 all returning 纸条.
        // Challenge levels 100 to 108 map in groups of three, so 105 falls in 103–105 and returns
        // 月灵水瓶碎片. Any other number, such as 0 or 31, falls through to 奖杯.
        switch (_LvNum)
        {
            case 1:
                return GameManager.Instance.RewardConf.水瓶葵卡片;
            case 2:
                return GameManager.Instance.RewardConf.双子樱桃卡片;
            case 3:
                return GameManager.Instance.RewardConf.巨蟹坚果卡片;
            case 4:
                return GameManager.Instance.RewardConf.铲子;
            case 5:
                return GameManager.Instance.RewardConf.天龙地雷卡片;
            case 6:
                return GameManager.Instance.RewardConf.小熊菇卡片;
            case 7:
                return GameManager.Instance.RewardConf.大熊菇卡片;
            case 8:
                return GameManager.Instance.RewardConf.处女菇卡片;
            case 9:
                return GameManager.Instance.RewardConf.纸条;
            case 10:
                return GameManager.Instance.RewardConf.魔法天蝎卡片;
            case 11:
                return GameManager.Instance.RewardConf.寒冰仙后卡片;
            case 12:
                return GameManager.Instance.RewardConf.狮子花卡片;
            case 13:
                return GameManager.Instance.RewardConf.双发仙王卡片;
            case 14:
                return GameManager.Instance.RewardConf.手套;
            case 15:
                return GameManager.Instance.RewardConf.天秤树桩卡片;
            case 16:
                return GameManager.Instance.RewardConf.白羊桃卡片;
            case 17:
                return GameManager.Instance.RewardConf.金牛窝瓜卡片;
            case 18:
                return GameManager.Instance.RewardConf.摩羯仙人卡片;
            case 19:
                return GameManager.Instance.RewardConf.纸条;
            case 20:
                return GameManager.Instance.RewardConf.双鱼莲叶卡片;
            case 21:
                return GameManager.Instance.RewardConf.牧夫菇卡片;
            case 22:
                return GameManager.Instance.RewardConf.猎犬水草卡片;
            case 23:
                return GameManager.Instance.RewardConf.天炉辣椒卡片;
            case 24:
                return GameManager.Instance.RewardConf.星光转换机;
            case 25:
                return GameManager.Instance.RewardConf.小犬地刺卡片;
            case 26:
                return GameManager.Instance.RewardConf.盾牌高坚卡片;
            case 27:
                return GameManager.Instance.RewardConf.北冕咖啡卡片;
            case 28:
                return GameManager.Instance.RewardConf.双向巨蛇卡片;
            case 29:
                return GameManager.Instance.RewardConf.纸条;
            case 30:
                return GameManager.Instance.RewardConf.海豚菇卡片;
            case 100:   //挑战模式（紫卡碎片）
                return GameManager.Instance.RewardConf.神射手碎片;
            case 101:
                return GameManager.Instance.RewardConf.神射手碎片;
            case 102:
                return GameManager.Instance.RewardConf.神射手碎片;
            case 103:
                return GameManager.Instance.RewardConf.月灵水瓶碎片;
            case 104:
                return GameManager.Instance.RewardConf.月灵水瓶碎片;
            case 105:
                return GameManager.Instance.RewardConf.月灵水瓶碎片;
            case 106:
                return GameManager.Instance.RewardConf.舰莲双鱼碎片;
            case 107:
                return GameManager.Instance.RewardConf.舰莲双鱼碎片;
            case 108:
                return GameManager.Instance.RewardConf.舰莲双鱼碎片;

        }
        return GameManager.Instance.RewardConf.奖杯;
    }

    //返回奖杯对象
    public Reward GetCupReward()
    {
        // Same Reward that GetRewardByLvNum returns for an unmapped level number.
        return GameManager.Instance.RewardConf.奖杯;
    }

    /// <summary>
    /// 显示战利品或奖杯 合并方法
    /// </summary>
    public void ShowRewardInformation()
    {
        if (LVManager.Instance.LevelModeType == LevelModeType.冒险模式)
        {
            //开始保证数组不越界（详细内容见backToNormal脚本）
            if (AdventureManager.Instance.isAdventureUnlockList.Count < (LVManager.Instance.levelNum + 11))
            {
                // Pads with false until Count equals levelNum + 11. For example, levelNum 5 with
                // Count 12 adds 4 entries, which makes index 5 valid both here and for the write
                // in SaveAdventureSchedule.
                int lengthDifference = LVManager.Instance.levelNum + 11 - AdventureManager.Instance.isAdventureUnlockList.Count;
                for (int j = 0; j < lengthDifference; j++)
                {
                    AdventureManager.Instance.isAdventureUnlockList.Add(false);
                }
            }
            //结束保证数组不越界（详细内容见backToNormal脚本）
            if (!AdventureManager.Instance.isAdventureUnlockList[LVManager.Instance.levelNum])
            { rewardInformation.SetActive(true); }
            else
            { cupRewardInformation.SetActive(true); }
        }
        else if (LVManager.Instance.LevelModeType == LevelModeType.挑战模式)
        {
            //开始保证数组不越界（详细内容见backToNormal脚本）
            if (AdventureManager.Instance.isChallengFinishList.Count < (LVManager.Instance.levelNum + 4))
            {
                // Same padding for challenge progress with a margin of 4: levelNum 2 with Count 0
                // adds 6 entries.
                int lengthDifference = LVManager.Instance.levelNum + 4 - AdventureManager.Instance.isChallengFinishList.Count;
                for (int j = 0; j < lengthDifference; j++)
                {
                    AdventureManager.Instance.isChallengFinishList.Add(false);
                }
            }
            //结束保证数组不越界（详细内容见backToNormal脚本）
            if (!AdventureManager.Instance.isChallengFinishList[LVManager.Instance.levelNum])
            { rewardInformation.SetActive(true); }
            else
            { cupRewardInformation.SetActive(true); }
        }
        else if (LVManager.Instance.LevelModeType == LevelModeType.迷你游戏)
        {
            // 迷你游戏 levels keep no cleared flag here and always get the cup panel.
            cupRewardInformation.SetActive(true);
        }
        // Any other mode value shows no panel, but still plays this music, fades the white cover
        // and saves.
        AudioManager.Instance.PlayBgm(9);
        UIManager.Instance.HideWhiteBg();
        // Saving runs last because the panel choice above reads each cleared flag before it is set
        // to true; saving first would always show the cup panel.
        SaveAdventureSchedule();
    }

    /// <summary>
    /// 保存冒险模式通关进度
    /// </summary>
    private void SaveAdventureSchedule()
    {
        int levelNum = LVManager.Instance.levelNum;       //第几关（从0开始）
        int unlockCardOrder = LVManager.Instance.unlockCardOrder;   //解锁第几张卡（从0开始）
        if (LVManager.Instance.LevelModeType == LevelModeType.冒险模式)
        {
            //开始保证数组不越界（详细内容见backToNormal脚本）
            if (AdventureManager.Instance.isWhiteCardUnlockList.Count < unlockCardOrder + 11)
            {
                // unlockCardOrder is an index separate from levelNum, so the white-card list is
                // padded on its own, to unlockCardOrder + 11.
                int lengthDifference = unlockCardOrder + 11 - AdventureManager.Instance.isWhiteCardUnlockList.Count;
                for (int j = 0; j < lengthDifference; j++)
                {
                    AdventureManager.Instance.isWhiteCardUnlockList.Add(false);
                }
            }
            //结束保证数组不越界（详细内容见backToNormal脚本）
            AdventureManager.Instance.isAdventureUnlockList[levelNum] = true;
            // This write and the one above depend on padding: the white-card list is padded just
            // above, and the adventure list is padded in ShowRewardInformation before this call.
            AdventureManager.Instance.isWhiteCardUnlockList[unlockCardOrder] = true;
            //解锁绿卡
            if (levelNum == 10) //第十一关后解锁
            {
                // Only indices 1 and 2 are set, and this list is not padded here, so it must
                // already hold at least 3 entries.
                AdventureManager.Instance.isGreenCardUnlockList[1] = true;
                AdventureManager.Instance.isGreenCardUnlockList[2] = true;
            }
            // Each single-item unlock fires on one exact levelNum; replaying that level sets the
            // flag to true again, which leaves it unchanged.
            if (levelNum == 4) { AdventureManager.Instance.isShovelUnlock = true; }
            if (levelNum == 14) { AdventureManager.Instance.isGloveUnlock = true; }
            if (levelNum == 24) { AdventureManager.Instance.isProp3Unlock = true; }
        }
        else if (LVManager.Instance.LevelModeType == LevelModeType.挑战模式)
        {
            // The index is valid because ShowRewardInformation padded this list to levelNum + 4
            // first.
            AdventureManager.Instance.isChallengFinishList[levelNum] = true;
            // Checks three groups of three challenges: i = 1 covers 0–2, i = 2 covers 3–5 and i =
            // 3 covers 6–8. A fully finished group sets isPurpleCardUnlockList[i], so index 0 of
            // that list is never set here.
            for (int i = 1; i < 4; i++)
            {
                if (IsPurpleCardShouldUnlock((3 * i) - 3, 3 * i - 1)) { AdventureManager.Instance.isPurpleCardUnlockList[i] = true;  }
            }
        }
        // Save runs in every mode, including 迷你游戏, where no flag changed.
        AdventureManager.Instance.Save();
    }

    /// <summary>
    /// Returns true only if every challenge from _startOrder to _endOrder, both inclusive, is
    /// finished. An index past the list end counts as not finished.
    /// </summary>
    private bool IsPurpleCardShouldUnlock(int _startOrder, int _endOrder)
    {
        bool isAllFinished = true;
        // The bound _endOrder + 1 makes the range inclusive; an empty range, with _startOrder
        // above _endOrder, returns true.
        for (int i = _startOrder; i < _endOrder + 1; i++)
        {
            if (i >= AdventureManager.Instance.isChallengFinishList.Count || !AdventureManager.Instance.isChallengFinishList[i]) { isAllFinished = false; break; }
        }
        return isAllFinished;
    }

    //按钮监听方法
    private void GetButtonFunction()
    {
        // Both panels share the same two handlers, so back and next act the same whichever panel
        // is open.
        backChooseLvButton1.onClick.AddListener(OnBackLevelSelectMenuScene);
        backChooseLvButton2.onClick.AddListener(OnBackLevelSelectMenuScene);
        nextLvButton1.onClick.AddListener(OnEnterNextLevel);
        nextLvButton2.onClick.AddListener(OnEnterNextLevel);
    }

    //返回关卡选择界面
    void OnBackLevelSelectMenuScene()
    {
        AudioManager.Instance.PlayUIClickSfx();
        // Before the scene load, the pool is cleared, every DOTween tween is killed and
        // Time.timeScale is put back to 1, since pause or a speed toggle may have changed it.
        PoolManager.Instance.Clear();
        Time.timeScale = 1;
        DOTween.KillAll();
        if (LVManager.Instance.LevelModeType == LevelModeType.冒险模式)
        {
            // Each mode loads its own menu scene; an unlisted mode loads nothing and leaves the
            // reward screen up.
            SceneManager.LoadScene("AdventureMenuScene");
        }
        else if (LVManager.Instance.LevelModeType == LevelModeType.挑战模式)
        {
            SceneManager.LoadScene("挑战模式_菜单");
        }
        else if (LVManager.Instance.LevelModeType == LevelModeType.迷你游戏)
        {
            SceneManager.LoadScene("斗转星移_菜单");
        }
    }

    //进入下一关
    void OnEnterNextLevel()
    {
        AudioManager.Instance.PlayUIClickSfx();
        PoolManager.Instance.Clear();
        Time.timeScale = 1;
        DOTween.KillAll();
        // Loads the scene right after the active one in build settings order, so levels must sit
        // consecutively there.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }
}
