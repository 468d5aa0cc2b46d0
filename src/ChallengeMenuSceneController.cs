/*
 * Drives the challenge level-select screen: each LevelSelectButton shows or hides its cup from
 * AdventureManager.isChallengFinishList and is handed a scene build index to load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChallengeMenuSceneController : MonoBehaviour
{
    [Tooltip("返回首页按键")]public Button backToMenuButton;

    [Header("选关")]
    [Tooltip("选关按键列表")]public List<LevelSelectButton> challengList;
    private int challengLevelSceneStartOrder = 0;
    // Start is called before the first frame update
    void Start()
    {
        AdventureManager.Instance.Load();
        // Challenge scenes are taken to follow this menu in build order: with the menu at index
        // 10, three buttons get 11, 12 and 13 in GetButtonFunction, so this must be set before
        // that call.
        challengLevelSceneStartOrder = SceneManager.GetActiveScene().buildIndex + 1;
        UpdateAdventureUnlock();
        GetButtonFunction();

        AudioManager.Instance.PlayBgm(1);
    }

    /// <summary>
    /// 更新已完成的挑战
    /// </summary>
    private void UpdateAdventureUnlock()
    {
        // Pads missing flags with false so every button has an entry to read below.
        if(AdventureManager.Instance.isChallengFinishList.Count < challengList.Count)
        {
            int differenceNum = challengList.Count - AdventureManager.Instance.isChallengFinishList.Count;
            for(int i = 0;i < differenceNum;i++)
            {
                AdventureManager.Instance.isChallengFinishList.Add(false);
            }
        }

        for(int i = 0;i < challengList.Count;++i)
        {
            if(AdventureManager.Instance.isChallengFinishList[i])
            {
                challengList[i].ShowCupImage();
            }
            else
            {
                challengList[i].HideCupImage();
            }
        }
    }

    /// <summary>
    /// 为按钮赋予功能
    /// </summary>
    private void GetButtonFunction()
    {
        
        backToMenuButton.onClick.AddListener(OnBackToMenuScene);
        
        for(int i = 0;i < challengList.Count;++i)
        {
            challengList[i].GetButtonFunction(challengLevelSceneStartOrder);
            // Advanced after each hand-off, so the field ends one past the last challenge index.
            challengLevelSceneStartOrder+=1;
        }
    }

    /// <summary>
    /// 回到菜单场景
    /// </summary>
    public void OnBackToMenuScene()
    {
        AudioManager.Instance.PlayUIClickSfx();
        SceneManager.LoadScene("MenuScene");
    }
}
