/*
 * Runs the main menu: it wires every menu button, opens and closes the name, coming-soon and reset
 * panels, and loads the mode scenes by name. The player name is read from and written to
 * AdventureManager, with Save called after each change, and the reset confirmation reloads this
 * scene so Start runs again against the reset data. Opening the handbook hands over to
 * HandbookUIManager and deactivates this object instead of loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class MenuSceneController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so any other script's Start can already read it; a second instance would
    /// replace the first.
    /// </summary>
    public static MenuSceneController Instance{get;private set;}

    [Tooltip("用户名输入")]public TMP_InputField userNameInputField;
    [Tooltip("用户名")]public TextMeshProUGUI userName;

    [Header("界面")]
    [Tooltip("敬请期待界面")] public GameObject comingSoonPanel;
    [Tooltip("输入名字界面")] public GameObject inputNamePanel;
    [Tooltip("重置关卡界面")]public GameObject resetLvPanel;
    [Tooltip("难度调节界面")]public GameObject adjustDifficultPanel;

    [Header("按键")]
    [Header("常用按键")]
    [Tooltip("冒险模式按键")]public Button adventureModeButton;
    [Tooltip("挑战模式按键")]public Button challengeModeButton;
    [Tooltip("迷你游戏按键")]public Button miniGameButton;
    [Tooltip("斗转星移按键")]public Button TimePassesButton;
    [Tooltip("进入图鉴按键")]public Button handbookButton;
    [Tooltip("选项功能按键")]public Button optionButton;
    [Tooltip("退出游戏按键")]public Button exitGameButton;
    [Header("不常用按键")]
    [Tooltip("打开取名界面按键")]public Button openInputNameButton;
    [Tooltip("关闭取名界面按键")]public Button closeInputNameButton;
    [Tooltip("提交名字按键")]public Button submitNameButton;
    [Tooltip("关闭敬请期待按键")]public Button closeComingSoonButton;

    [Header("重置游戏相关按键")]
    [Tooltip("重置关卡按键")]public Button resetLvButton;
    [Tooltip("确认重置按键")]public Button confirmResetLvButton;
    [Tooltip("取消重置按键")]public Button cancelResetLvButton;
    

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Load runs before UpdateNameUI so the label reads the name AdventureManager holds after
        // loading.
        AdventureManager.Instance.Load();
        UpdateNameUI();
        GetButtonFunction();
        // These panels start closed whatever their state in the scene.
        HideAllPanel();

        AudioManager.Instance.PlayBgm(0);

        // Kills every active DOTween tween when the menu starts.
        DOTween.KillAll();
    }

    /// <summary>
    /// 为按钮赋予功能
    /// </summary>
    private void GetButtonFunction()
    {
        // Each button is wired once in Start; running this again would add duplicate listeners.
        adventureModeButton.onClick.AddListener(OnEnterAdventureMenuScene);
        challengeModeButton.onClick.AddListener(OnEnterChallengMeneScene);
        miniGameButton.onClick.AddListener(OnShowComingSoon);
        TimePassesButton.onClick.AddListener(OnEnterTimePassesMenuScene);
        handbookButton.onClick.AddListener(OnOpenHandbook);
        optionButton.onClick.AddListener(OnOpenAdjustDifficult);
        exitGameButton.onClick.AddListener(OnExitGame);

        openInputNameButton.onClick.AddListener(OnOpenModifyNamePanel);
        closeInputNameButton.onClick.AddListener(OnCloseModifyNamePanel);
        submitNameButton.onClick.AddListener(OnSubmitUserName);
        closeComingSoonButton.onClick.AddListener(OnCloseComingSoon);

        resetLvButton.onClick.AddListener(OnShowResetLvPanel);
        confirmResetLvButton.onClick.AddListener(OnConfirmResetLv);
        cancelResetLvButton.onClick.AddListener(OnCloseResetLvPanel);
    }

    /// <summary>
    /// 将所有界面关闭
    /// </summary>
    private void HideAllPanel()
    {
        comingSoonPanel.SetActive(false);
        inputNamePanel.SetActive(false);
        resetLvPanel.SetActive(false);
    }

    /// <summary>
    /// 进入冒险模式场景
    /// </summary>
    private void OnEnterAdventureMenuScene()
    {
        AudioManager.Instance.PlayHeavyClickSfx();
        SceneManager.LoadScene("AdventureMenuScene");
    }

    /// <summary>
    /// 进入挑战模式场景
    /// </summary>
    private void OnEnterChallengMeneScene()
    {
        AudioManager.Instance.PlayHeavyClickSfx();
        // Scenes load by name, which must match a scene added to the build settings.
        SceneManager.LoadScene("挑战模式_菜单");
    }

    /// <summary>
    /// 进入斗转星移场景
    /// </summary>
    private void OnEnterTimePassesMenuScene()
    {
        AudioManager.Instance.PlayHeavyClickSfx();
        SceneManager.LoadScene("斗转星移_菜单");
    }

    /// <summary>
    /// 打开图鉴界面
    /// </summary>
    private void OnOpenHandbook()
    {
        HandbookUIManager.Instance.OpenHandbookHomePage();

        AudioManager.Instance.PlayLightClickSfx();
        AudioManager.Instance.PlayBgm(1);
        // Deactivating this object hides the menu while the handbook is open; the menu scene
        // itself stays loaded.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开难度调节界面
    /// </summary>
    private void OnOpenAdjustDifficult()
    {
        adjustDifficultPanel.SetActive(true);
        AudioManager.Instance.PlayLightClickSfx();
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    private void OnExitGame()
    {
        // Application.Quit has no effect in the Unity editor; it only closes a built player.
        Application.Quit();
    }

    /// <summary>
    /// 打开修改名字界面
    /// </summary>
    private void OnOpenModifyNamePanel()
    {
        inputNamePanel.SetActive(true);
        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 关闭修改名字界面
    /// </summary>
    private void OnCloseModifyNamePanel()
    {
        inputNamePanel.SetActive(false);
        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 提交修改后的名字
    /// </summary>
    private void OnSubmitUserName()
    {
        // The field text is stored as typed, with no checks, then saved at once.
        AdventureManager.Instance.userName = userNameInputField.text;
        AdventureManager.Instance.Save();
        // Closing the panel plays its own click sound, so a submit plays two.
        OnCloseModifyNamePanel();
        UpdateNameUI();
        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 更新名字UI
    /// </summary>
    private void UpdateNameUI()
    {
        userName.text = AdventureManager.Instance.userName;
    }

    /// <summary>
    /// 显示敬请期待
    /// </summary>
    private void OnShowComingSoon()
    {
        comingSoonPanel.SetActive(true);
        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 关闭敬请期待
    /// </summary>
    private void OnCloseComingSoon()
    {
        comingSoonPanel.SetActive(false);
        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 打开重置关卡界面
    /// </summary>
    private void OnShowResetLvPanel()
    {
        resetLvPanel.SetActive(true);
        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 取消重置
    /// </summary>
    private void OnCloseResetLvPanel()
    {
        resetLvPanel.SetActive(false);
        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 确认重置
    /// </summary>
    private void OnConfirmResetLv()
    {
        // After AdventureManager.ResetLv, reloading the active scene by build index reruns Awake
        // and Start, so the label and panels are rebuilt from its data.
        AdventureManager.Instance.ResetLv();
        AudioManager.Instance.PlayUIClickSfx();
        resetLvPanel.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// 进入测试场景
    /// </summary>
    public void OnEnterTestScene()
    {
        // Not wired in GetButtonFunction; it is public so it can be hooked up elsewhere, such as
        // from the inspector.
        SceneManager.LoadScene("Adventure4_1Scene");
    }

}
