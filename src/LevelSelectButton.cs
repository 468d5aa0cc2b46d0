/*
 * Makes a level-select button load a scene by build index when clicked, and shows or hides a
 * trophy image that marks the level as finished. Awake starts the trophy hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 管理Select场景中Button的在上面挂载的脚本
/// </summary>
public class LevelSelectButton : MonoBehaviour
{
    /// <summary>
    /// 挂载该脚本的button的自身组件
    /// </summary>
    private Button selfButton;
    /// <summary>
    /// 挂载该脚本的button的这个关卡是否完成
    /// 通过把存储数据的脚本LV中的数组把已完成的关卡整进来
    /// 这里做遍历查询
    /// </summary>
    public GameObject cupImage;

    private void Awake()
    {
        selfButton = GetComponent<Button>();
        cupImage.SetActive(false);
    }

    #region 对cupImage的操作
    /// <summary>显示cupImage，关卡已完成</summary>
    public void ShowCupImage() => cupImage.SetActive(true);

    /// <summary>隐藏cupImage，关卡未完成</summary>
    public void HideCupImage() => cupImage.SetActive(false);
    #endregion

    /// <summary>用参数传入关卡序号，关卡序号对应能跳转的场景的编号，然后生成一个函数，在游戏场景中点击按钮就跳转场景的到编号</summary>
    /// <param name="_scenelNum">关卡序号，关卡序号对应能跳转的场景的编号</param>
    public void GetButtonFunction(int _scenelNum)
    {
        // Each call adds another listener, so calling it twice makes one click play the sound and
        // load the scene twice.
        selfButton.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayHeavyClickSfx();
            // The captured number is used as a build index, not a scene name.
            SceneManager.LoadScene(_scenelNum);
        });
    }
}
