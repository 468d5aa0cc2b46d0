/*
 * Button handlers that clear the level lists, play a click and leave the scene: one goes to the
 * adventure menu by name, the other to the next build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RewardIntroduction : MonoBehaviour
{
    /// <summary>点击返回冒险模式菜单</summary>
    public void OnBackAdventureMenu()
    {
        LVManager.Instance.ClearAllList();
        AudioManager.Instance.PlayUIClickSfx();  //播放UI点击音效
        SceneManager.LoadScene("AdventureMenuScene");  //返回冒险模式场景
    }

    /// <summary>点击进入下一个关卡</summary>
    public void OnEnterNextLevel()
    {
        LVManager.Instance.ClearAllList();
        AudioManager.Instance.PlayUIClickSfx();  //播放UI点击音效
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);  //进入下一个关卡场景
    }
}
