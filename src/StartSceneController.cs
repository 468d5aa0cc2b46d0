/*
 * Drives the title screen. Start plays music track 0, shows the play-tips panel, hooks up the
 * buttons and caps the frame rate at 120. Confirming the tips hides the panel, cancelling quits
 * the application, and the start button loads the next scene in build order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class StartSceneController : MonoBehaviour
{


    [Tooltip("开始游戏按键")]
    public Button startGameButton;
    [Tooltip("改变分辨率按键")]
    public Button changeResolutionButton;

    [Header("游玩需知"), Tooltip("游玩需知画布")]
    public GameObject travelTipsPanel;
    [Tooltip("确认按键")]
    public Button confirmButton;
    [Tooltip("取消按键")]
    public Button cancelButton;

    void Start()
    {
        AudioManager.Instance.PlayBgm(0);
        travelTipsPanel.SetActive(true);
        GetButtonFunction();
        SetFPS_120();
    }

    void GetButtonFunction()
    {
        startGameButton.onClick.AddListener(OnStartGameButton);
        changeResolutionButton.onClick.AddListener(OnChangeResolution);

        confirmButton.onClick.AddListener(OnConfirmTravelTips);
        cancelButton.onClick.AddListener(OnCancelTravelTips);
    }
    //开始游戏按键
    public void OnStartGameButton()
    {
        AudioManager.Instance.PlayUIClickSfx();
        //加载下一个场景
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    //改变分辨率
    void OnChangeResolution()
    {
        int width = 1920;
        int height = 1080;
        // Always switches to windowed 1920x1080; the button does not toggle or cycle between
        // resolutions.
        bool isFullScreen = false;
        Screen.SetResolution(width, height, isFullScreen);
        AudioManager.Instance.PlayUIClickSfx();
    }
    //确认游玩需知按键
    void OnConfirmTravelTips()
    {
        travelTipsPanel.SetActive(false);
        AudioManager.Instance.PlayUIClickSfx();
    }
    //取消游玩需知按键
    void OnCancelTravelTips()
    {
        Application.Quit();
    }
    //设置FPS
    void SetFPS_120()
    {
        Application.targetFrameRate = 120;
    }
}
