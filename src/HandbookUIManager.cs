/*
 * Switches the handbook between its home page and one of several handbook pages, and closes the
 * whole handbook back to the menu. Awake publishes the instance so that other components, such as
 * the bullet page's return button, can call OpenHandbookHomePage. Start shows the home page and
 * binds each page button to the page at the same position in allHandbookList. The close button
 * hides everything and restarts the menu music.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandbookUIManager : MonoBehaviour
{
    [Tooltip("关闭图鉴按键")]public Button closeHandbookButton;
    [Tooltip("图鉴首页")]public GameObject handbookHomePage;
    [Tooltip("图鉴首页动画")]public GameObject handbookHomePageAnim;
    [Space]
    [Tooltip("界面按键列表")] public List<Button> allHandbookButtonList;
    [Tooltip("界面列表")]public List<GameObject> allHandbookList;


    public static HandbookUIManager Instance { get; private set; }
    void Awake()
    {
        // Set in Awake so it exists before any Start or click handler uses it; a later instance's
        // Awake would replace it.
        Instance = this;
    }

    void Start()
    {
        OpenHandbookHomePage(); // 开启图鉴首页
        GetButtonFunction(); // 开启所有按键的功能
    }

    /// <summary>
    /// 所有按键绑定功能
    /// </summary>
    private void GetButtonFunction() 
    {
        for (int i = 0; i < allHandbookButtonList.Count; i++)
        {
            // index is a per-pass local, so each lambda keeps its own page index; a duplicate Button
            // would map to its first position.
            int index = allHandbookButtonList.IndexOf(allHandbookButtonList[i]);
            allHandbookButtonList[i].onClick.AddListener(()=>OpenHandbookBy(index));
        }
        closeHandbookButton.onClick.AddListener(CloseHandbookInterface);
    }

    /// <summary>
    /// 开启图鉴首页
    /// </summary>
    public void OpenHandbookHomePage() 
    {
        // Every page is hidden before the home page shows, so returning from any page leaves only
        // the home page.
        CloseAllHandbook();
        handbookHomePage.SetActive(true);
        handbookHomePageAnim.SetActive(true);
    }

    /// <summary>
    /// 关闭图鉴首页
    /// </summary>
    private void CloseHandbookHomePage()
    {
        handbookHomePage.SetActive(false);
        handbookHomePageAnim.SetActive(false);
    }

    /// <summary>
    /// 开启对应图鉴
    /// </summary>
    /// <param name="_handbookIndex"></param>
    private void OpenHandbookBy(int _handbookIndex)
    {
        // Only the home page is hidden here; other pages stay as they are and are hidden only by
        // CloseAllHandbook.
        CloseHandbookHomePage();
        allHandbookList[_handbookIndex].SetActive(true);
        AudioManager.Instance.PlayLightClickSfx();
    }

    /// <summary>
    /// 关闭所有图鉴
    /// </summary>
    private void CloseAllHandbook()
    {
        for (int i = 0; i < allHandbookList.Count; i++)
        {
            allHandbookList[i].SetActive(false);
        }
    }

    /// <summary>
    /// 关闭图鉴界面
    /// </summary>
    private void CloseHandbookInterface() 
    {
        CloseHandbookHomePage();
        CloseAllHandbook();
        // Reactivating the menu controller's object brings the menu back, and PlayBgm(0) switches
        // the music to track index 0.
        MenuSceneController.Instance.gameObject.SetActive(true);
        AudioManager.Instance.PlayBgm(0);
        AudioManager.Instance.PlayLightClickSfx();
    }
}
