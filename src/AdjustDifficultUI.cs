/*
 * Lets the player pick a difficulty with a slider. Start wires the two buttons, loads the slider
 * from AdventureManager's stored difficulty and refreshes the tip text. Confirming writes the
 * slider value back, saves it and hides the panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AdjustDifficultUI : MonoBehaviour
{
    [Header("难度调节UI")]
    [Tooltip("难度调节滑条")]
    public Slider adjustDifficultSlider;
    [Tooltip("难度提示文本")]
    public TextMeshProUGUI tipText;

    [Tooltip("确认难度调节按键")]
    public Button confirmDifficultButton;
    [Tooltip("关闭难度调节按键")]
    public Button cancelDifficultButton;

    void Start()
    {
        GetButtonFuncion();
        adjustDifficultSlider.value = AdventureManager.Instance.difficultNum;
        OnAddEventWhenSliderChange();
    }
    void GetButtonFuncion()
    {
        confirmDifficultButton.onClick.AddListener(OnConfirmDifficult);
        cancelDifficultButton.onClick.AddListener(OnClosePanel);
    }

    //确认难度调节按键
    void OnConfirmDifficult()
    {
        // The cast truncates toward zero, so a slider value of 2.7 is stored as 2. Save is called
        // after the write, so it sees the new value.
        AdventureManager.Instance.difficultNum = (int)adjustDifficultSlider.value;
        AdventureManager.Instance.Save();
        OnClosePanel();
    }

    //关闭调节难度界面
    void OnClosePanel() => gameObject.SetActive(false);

    //难度slider滑动时的处理事件
    public void OnAddEventWhenSliderChange()
    {
        tipText.text = "当前难度：" + adjustDifficultSlider.value.ToString();
    }
}
