/*
 * Scene singleton that shows one placement hint at a time. Each public method passes a fixed
 * message to ShowTip, which shows the text and hides it after showTime seconds. Instance is set in
 * Awake, so callers need the object to have woken first.
 */
using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// 关卡提示：种植位置不对时显示一条提示
/// </summary>
public class LevelTipManager : MonoBehaviour
{
    #region 单例
    public static LevelTipManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
    #endregion

    [Tooltip("提示文本")]
    public TextMeshProUGUI tipText;
    [Tooltip("提示显示时间")]
    public float showTime = 2f;

    public void PleaseGrowInWater() => ShowTip("这株植物只能种在水里");

    public void PleaseNotGrowInLilyPad() => ShowTip("这株植物不能种在莲叶上");

    public void PleaseGrowLilyFirst() => ShowTip("请先在水里种上莲叶");

    public void PleaseGrowBowlingInTheLeft() => ShowTip("保龄球只能种在左边三列");

    // 显示提示，一段时间后隐藏
    private void ShowTip(string _tip)
    {
        tipText.text = _tip;
        tipText.gameObject.SetActive(true);
        // Cancels any earlier hide timer, so a new tip stays for its full showTime instead of
        // vanishing early.
        StopAllCoroutines();
        StartCoroutine(DelayHideTip());
    }

    private IEnumerator DelayHideTip()
    {
        yield return new WaitForSeconds(showTime);
        tipText.gameObject.SetActive(false);
    }
}
