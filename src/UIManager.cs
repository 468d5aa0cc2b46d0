/*
 * Drives the in-level HUD: the opening prepare sequence, the pause menu, the time-speed and
 * card-layer toggles, and the win and fail screens. ShowPrepareUI plays either the rolling turf or
 * the prepare panel. When that ends, OnPrepareUIComplete starts spawning, marks the level in game,
 * shows the speed buttons and runs the setup for the level type. isPause gates the speed and layer
 * toggles, while the menu sets Time.timeScale to 0 and back to 1, clearing slow and quick. Escape,
 * 3, 4 and 5 call the same handlers as the buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
    #region 单例
    public static UIManager Instance { get; private set; }
    private void Awake()
    {
        Instance = this;
    }
    #endregion

    public PrepareUI prepareUI;
    public FailUI failUI;
    public BigWaveUI bigWaveUI;
    public RollTurf rollTurf;

    public Toggle fullScreenToggle;
    
    public GameObject menuButton;
    public GameObject slowTimeButton;
    public GameObject quickTimeButton;
    public GameObject changeCardListSortButton;
    public GameObject menuInterface;
    public GameObject preventClick;
    public GameObject failSettlement;

    /// <summary>
    /// At most one of isTimeSlow and isTimeQuick is true, because each toggle clears the other.
    /// </summary>
    private bool isPause = false;
    private bool isTimeSlow = false;
    private bool isTimeQuick = false;
    private bool isCardListFront = false;
    /// <summary>
    /// Starts true; the toggle updates it, and OnCloseMenuButtonClick reapplies it to
    /// Screen.fullScreen.
    /// </summary>
    private bool isFullScreen = true;

    /// <summary>
    /// 开局时显示准备界面
    /// </summary>
    public void ShowPrepareUI()
    {
        if (LVManager.Instance.levelExpandType == LevelExpandType.包含卷草皮)
        {
            rollTurf.Show(OnPrepareUIComplete);           
        }
        else
        {
            prepareUI.Show(OnPrepareUIComplete);
        }

        // Runs right away, not after the prepare animation completes.
        if (MistManager.Instance != null)
        {
            MistManager.Instance.ReturnMap();
        }
    }

    public void ShowFailUI()
    {
        failUI.Show();
    }

    #region 关卡开始时（开场准备界面）的操作

    /// <summary>
    /// 开局动画执行完后执行的逻辑
    /// </summary>
    private void OnPrepareUIComplete()
    {
        ZombieManager.Instance.ClearZombieIdle();       //开场动画过程中出生的Idle状态僵尸清除
        ZombieManager.Instance.StartSpawn();            //设置刷新器属性
        LVManager.Instance.isInGame = true;             //设置游戏状态
        LVManager.Instance.PlayBgmInGame();             //播放游戏内的bgm
        slowTimeButton.SetActive(true);                 //显示相关按键
        quickTimeButton.SetActive(true);
        changeCardListSortButton.SetActive(true);

        switch (LVManager.Instance.levelType)
        {
            case LevelType.正常游戏:
                NormalLvOnPrepareUIComplete();
                break;
            case LevelType.传送带游戏:
                ConveyBeltLvOnPrepareUIComplete();
                break;
            case LevelType.种子雨游戏:
                SeedRainLvOnPrepareUIComplete();
                break;
            case LevelType.斗转星移游戏:
                TimePassesLvOnPrepareUIComplete();
                break;
            // 锁定卡片游戏 shares the 斗转星移游戏 setup. 传送带游戏 never calls StartProduce, so no star light
            // falls, and any unlisted type gets no setup at all.
            case LevelType.锁定卡片游戏:
                TimePassesLvOnPrepareUIComplete();
                break;
        }
    }

    /// <summary>
    /// 开场准备界面消失后正常游戏的相关操作
    /// </summary>
    private void NormalLvOnPrepareUIComplete()
    {
        SunManager.Instance.StartProduce();
        // Only the normal setup sets canClick on each card before enabling the list.
        for (int i = 0; i < CardUIManager.Instance.cardListUI.cardList.Count; i++)
            CardUIManager.Instance.cardListUI.cardList[i].canClick = true;
        CardUIManager.Instance.EnableCardList();
    }

    /// <summary>
    /// 开场准备界面消失后传送带游戏的相关操作
    /// </summary>
    private void ConveyBeltLvOnPrepareUIComplete()
    {
        CardUIManager.Instance.EnableCardList();
    }

    /// <summary>
    /// 开场准备界面消失后种子雨游戏的相关操作
    /// </summary>
    private void SeedRainLvOnPrepareUIComplete()
    {
        SunManager.Instance.StartProduce();
        CardUIManager.Instance.EnableCardList();
    }

    /// <summary>
    /// 开场准备界面消失后斗转星移游戏的相关操作
    /// </summary>
    private void TimePassesLvOnPrepareUIComplete()
    {
        SunManager.Instance.StartProduce();
        // The card list is shown and special cards are added before the list is enabled.
        CardUIManager.Instance.cardListUI.ShowCardList();
        CardUIManager.Instance.AddSpecialCardToList();
        CardUIManager.Instance.EnableCardList();
    }

    #endregion

    #region 游戏技能和设置按钮操作

    /// <summary>
    /// 进入菜单界面
    /// </summary>
    public void OnOpenMenuButtonClick() 
    {
        HideAllButton();
        menuInterface.SetActive(true);
        preventClick.SetActive(true);

        // timeScale 0 freezes scaled timers, including SunManager's drop timer, and isPause makes
        // the speed and layer handlers return early.
        isPause = true;
        Time.timeScale = 0;

        AudioManager.Instance.PlayPauseSfx();
        AudioManager.Instance.PauseAllAudio();
    }

    /// <summary>
    /// 退出菜单界面
    /// </summary>
    public void OnCloseMenuButtonClick()
    {
        menuButton.SetActive(true);

        // Speed buttons come back only once the prepare sequence has set isInGame, so opening the
        // menu during it keeps them hidden.
        if (LVManager.Instance.isInGame)
        {
            slowTimeButton.SetActive(true);
            quickTimeButton.SetActive(true);
            changeCardListSortButton.SetActive(true);
        }

        menuInterface.SetActive(false);
        preventClick.SetActive(false);

        isPause = false;
        // Closing always resumes at normal speed, so a slow or quick state from before the pause
        // is dropped along with its flag.
        Time.timeScale = 1;
        isTimeSlow = false;
        isTimeQuick = false;

        Screen.fullScreen = isFullScreen;       //修改中途莫名退出全屏播放的bug

        AudioManager.Instance.PlayHeavyClickSfx();
        AudioManager.Instance.UnPauseAllAudio();
    }

    /// <summary>
    /// 游戏变慢
    /// </summary>
    public void OnSlowTime()
    {
        if (isPause) return;

        if (!isTimeSlow)
        {
            // At 0.1, a 5-second drop interval takes 50 real seconds; pressing again returns to 1.
            Time.timeScale = 0.1f;
            isTimeSlow = true;
            isTimeQuick = false;
        }
        else
        {
            Time.timeScale = 1;
            isTimeSlow = false;
        }

        AudioManager.Instance.PlayClockSfx();
    }

    /// <summary>
    /// 游戏变快
    /// </summary>
    public void OnQuickTime() 
    {
        if (isPause) return;

        if (!isTimeQuick)
        {
            // At 2.5, the same 5-second interval passes in 2 real seconds. Clearing isTimeSlow
            // means the next slow press slows time again instead of resetting it.
            Time.timeScale = 2.5f;
            isTimeQuick = true;
            isTimeSlow = false;
            AudioManager.Instance.PlayTimeQuickSfx();
        }
        else
        {
            Time.timeScale = 1;
            isTimeQuick = false;
            AudioManager.Instance.PlayTimeSlowSfx();
        }
    }

    public void OnChangeCardListSort()
    {
        if (isPause) return;

        if (!isCardListFront)
        {
            // The first press moves the card canvas to the "UI" sorting layer, and the next press
            // puts it back on "卡槽".
            CardUIManager.Instance.GetComponent<Canvas>().sortingLayerName = "UI";
            isCardListFront = true;
        }
        else
        {
            CardUIManager.Instance.GetComponent<Canvas>().sortingLayerName = "卡槽";
            isCardListFront = false;
        }
        AudioManager.Instance.PlayLightClickSfx();
    }

    /// <summary>
    /// Also hides menuButton, which only OnCloseMenuButtonClick turns back on.
    /// </summary>
    private void HideAllButton()
    {
        menuButton.SetActive(false);
        slowTimeButton.SetActive(false);
        quickTimeButton.SetActive(false);
        changeCardListSortButton.SetActive(false);
    }

    #endregion

    void Start()
    {
        // The speed and layer buttons stay hidden until OnPrepareUIComplete shows them.
        slowTimeButton.SetActive(false);
        quickTimeButton.SetActive(false);
        changeCardListSortButton.SetActive(false);
        //按键监听方法
        fullScreenToggle.onValueChanged.AddListener(OnChangeFullScreen);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))       //esc键快捷相关操作
        {
            // Escape toggles by isPause, so it also closes a menu opened with the button.
            if (!isPause) { OnOpenMenuButtonClick(); }
            else { OnCloseMenuButtonClick(); }
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))       //3键快捷相关操作
        {
            OnSlowTime();
        }

        if(Input.GetKeyDown(KeyCode.Alpha4))       //4键快捷相关操作
        {
            OnQuickTime();
        }

        if (Input.GetKeyDown(KeyCode.Alpha5))       //5键快捷相关操作
        {
            OnChangeCardListSort();
        }
    }

    /// <summary>
    /// 修改是否全屏
    /// </summary>
    /// <param name="_isFull"></param>
    private void OnChangeFullScreen(bool _isFull)
    {
        isFullScreen = _isFull;
    }

    #region 游戏胜利失败展示界面

    /// <summary>
    /// 隐藏白色背景
    /// </summary>
    public void HideWhiteBg()
    {
        // The cover image fades to alpha 0 over one second and is deactivated only afterwards, so
        // clicks stay blocked during the fade; the buttons hide at once.
        preventClick.GetComponent<Image>().DOFade(0,1f).OnComplete(HidePreventClick);
        HideAllButton();
    }

    private void HidePreventClick() => preventClick.SetActive(false);
    /// <summary>
    /// 显示失败展示界面
    /// </summary>
    public void ShowFailSettlement()
    {
        failSettlement.SetActive(true);
        preventClick.SetActive(true);
        // Instead of fading, the cover turns dark grey at 80% opacity behind the fail screen.
        preventClick.GetComponent<Image>().color = new Color(0.1f, 0.1f, 0.1f, 0.8f);
    }

    #endregion

    #region 失败结算界面按键功能

    /// <summary>
    /// 返回主界面
    /// </summary>
    public void OnBackMainScene()
    {
        // Closing the menu first restores timeScale 1 and unpauses audio before leaving; a slow or
        // quick time left on from the fail screen goes back to 1 too.
        if (isPause) OnCloseMenuButtonClick();
        Time.timeScale = 1;
        PoolManager.Instance.Clear();
        SceneManager.LoadScene("MenuScene");
    }
    /// <summary>
    /// 返回冒险选关界面
    /// </summary>
    public void OnBackToChooseLvScene()
    {
        // Closing the menu first restores timeScale 1 and unpauses audio before leaving; a slow or
        // quick time left on from the fail screen goes back to 1 too.
        if (isPause) OnCloseMenuButtonClick();
        Time.timeScale = 1;
        PoolManager.Instance.Clear();
        SceneManager.LoadScene("AdventureMenuScene");
    }
    /// <summary>
    /// 重新开始
    /// </summary>
    public void OnRestartGame()
    {
        // Unlike the two exits above, this one also kills all DOTween tweens and does not call
        // OnCloseMenuButtonClick. Reloading by the active scene's name restarts the same level.
        Time.timeScale = 1;
        PoolManager.Instance.Clear();
        DOTween.KillAll();
        string activeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(activeSceneName);
    }

    #endregion
}
