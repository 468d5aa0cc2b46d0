/*
 * Drives the adventure level-select screen: it shows level buttons only where the matching flag in
 * AdventureManager.isAdventureUnlockList is true, pages through a set of page objects with one
 * shown at a time, and loads a level's scene by build index when its button is clicked. Start runs
 * the unlock pass, resets to the first page, then wires listeners, so buttons are already shown or
 * hidden before any click can reach them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class AdventureMenuSceneController : MonoBehaviour
{
    [Tooltip("返回首页按键")] public Button backToMenuButton;
    [Tooltip("上一页按钮")] public Button previousPageButton;
    [Tooltip("下一页按钮")] public Button nextPageButton;

    [Header("选关")]
    [Tooltip("选关按键列表")] public List<Button> adventureList;
    /// <summary>
    /// Build indices of the level scenes, read by button position, so entry i belongs to
    /// adventureList[i] and this list needs at least as many entries as adventureList.
    /// </summary>
    [Tooltip("跳转场景数字列表")]public List<int> adventureSceneList;


    [Header("页面")]
    [Tooltip("选关页面")] public List<GameObject> adventurePage = new List<GameObject>();
    [Tooltip("当前页面数")] public int currentPage = 0;

    void Start()
    {
        UpdateAdventureUnlock();
        ShowFirstPage();
        GetButtonFunction();

        AudioManager.Instance.PlayBgm(1);
    }

    /// <summary>
    /// 为按钮赋予功能
    /// </summary>
    private void GetButtonFunction()
    {
        backToMenuButton.onClick.AddListener(OnBackToMenuScene);
        previousPageButton.onClick.AddListener(OnTurnPreviousPage);
        nextPageButton.onClick.AddListener(OnTurnNextPage);
        
        for(int i = 0;i < adventureList.Count;++i)
        {
            // Copying into a local inside the loop gives each listener its own index; capturing i
            // directly would leave every listener reading the loop's final value.
            int index = adventureList.IndexOf(adventureList[i]);
            adventureList[i].onClick.AddListener(()=>JumpToSceneBy(index));
        }
    }

    /// <summary>
    /// 显示第一个页面
    /// </summary>
    private void ShowFirstPage()
    {
        UpdateAdventureUnlock();

        for(int i = 0;i < adventurePage.Count;++i)
        {
            adventurePage[i].SetActive(false);
        }

        // Assumes at least one page; an empty adventurePage list throws here.
        adventurePage[0].SetActive(true);
        currentPage = 0;
        previousPageButton.gameObject.SetActive(false);
        nextPageButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// 返回主菜单场景
    /// </summary>
    public void OnBackToMenuScene()
    {
        AudioManager.Instance.PlayUIClickSfx();
        SceneManager.LoadScene("MenuScene");
    }

    /// <summary>
    /// 回到上一页
    /// </summary>
    public void OnTurnPreviousPage()
    {
        // No bound check here: going below page 0 is prevented by hiding this button once the
        // first page is reached.
        currentPage--;

        if(currentPage == 0)
        {
            previousPageButton.gameObject.SetActive(false);
        }

        nextPageButton.gameObject.SetActive(true);

        for(int i = 0;i < adventurePage.Count;++i)
        {
            adventurePage[i].SetActive(false);
        }
        adventurePage[currentPage].SetActive(true);

        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 翻到下一页
    /// </summary>
    public void OnTurnNextPage()
    {
        currentPage++;

        // With three pages, pressing next on page 1 makes currentPage 2, which equals Count - 1,
        // so the next button hides.
        if(currentPage == adventurePage.Count - 1)
        {
            nextPageButton.gameObject.SetActive(false);
        }

        previousPageButton.gameObject.SetActive(true);

        for(int i = 0;i < adventurePage.Count;++i)
        {
            adventurePage[i].SetActive(false);
        }
        adventurePage[currentPage].SetActive(true);

        AudioManager.Instance.PlayUIClickSfx();
    }

    /// <summary>
    /// 更新已开启的关卡，存储新开启的关卡
    /// </summary>
    private void UpdateAdventureUnlock()
    {
        AdventureManager.Instance.Load();

        // Pads the flag list with false up to the number of buttons, e.g. 5 saved flags and 8
        // buttons add 3, so the indexing below stays in range.
        if(AdventureManager.Instance.isAdventureUnlockList.Count < adventureList.Count)
        {
            int differenceNum = adventureList.Count - AdventureManager.Instance.isAdventureUnlockList.Count;

            for(int i = 0;i < differenceNum;++i)
            {
                AdventureManager.Instance.isAdventureUnlockList.Add(false);
            }
        }

        for(int i = 0;i < adventureList.Count;++i)
        {
            if(AdventureManager.Instance.isAdventureUnlockList[i])
                adventureList[i].gameObject.SetActive(true);
            else 
                adventureList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 跳转到对应场景
    /// </summary>
    /// <param name="_passIndex"></param>
    private void JumpToSceneBy(int _passIndex)
    {
        AudioManager.Instance.PlayHeavyClickSfx();
        SceneManager.LoadScene(adventureSceneList[_passIndex]);
    }

}
