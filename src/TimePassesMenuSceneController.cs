/*
 * Scene selection for the two time-passing levels. Start wires the three buttons and plays music
 * track 1. Each button plays a click sound, then loads a scene by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class TimePassesMenuSceneController : MonoBehaviour
{
    [Header("按键区")]
    [Tooltip("返回首页按键")]
    public Button backToMenuButton;

    [Tooltip("斗转星移-黑夜关卡按键")]
    public Button timePasses_nightButton;
    [Tooltip("斗转星移-白昼关卡按键")]
    public Button timePasses_dayButton;
    void Start()
    {
        GetButtonFunction();
        AudioManager.Instance.PlayBgm(1);
    }

    void GetButtonFunction()
    {
        backToMenuButton.onClick.AddListener(OnBackToMenuScene);

        timePasses_nightButton.onClick.AddListener(OnEnterTimePasses_nightLv);
        timePasses_dayButton.onClick.AddListener(OnEnterTimePasses_dayLv);
    }
    //返回按键
    void OnBackToMenuScene()
    {
        AudioManager.Instance.PlayUIClickSfx();
        // Scenes are loaded by name, so each string here must match a scene name in the build
        // settings exactly.
        SceneManager.LoadScene("MenuScene");
    }
    //进入斗转星移黑夜关卡
    void OnEnterTimePasses_nightLv()
    {
        AudioManager.Instance.PlayUIClickSfx();
        SceneManager.LoadScene("斗转星移_黑夜");
    }
    //进入斗转星移白昼关卡
    void OnEnterTimePasses_dayLv()
    {
        AudioManager.Instance.PlayUIClickSfx();
        SceneManager.LoadScene("斗转星移_白昼");
    }
}
