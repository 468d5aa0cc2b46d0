/*
 * Shows one bullet's introduction panel and its matching animation at a time on a bullet handbook
 * page. Start hides every panel and wires each button so that the button at position i of a
 * category list opens the panel at position i of that category's introduction list. Through
 * BulletHandbookAnim, the same click also opens the animation at position i of that category's
 * animation list. Each open first hides all panels, and the animation side does the same, so at
 * most one pair is visible. The return button clears both sides and hands control to
 * HandbookUIManager's home page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BulletHandbook : MonoBehaviour
{
    /// <summary>
    /// Receives the index of each click to switch animations, and is told to close all of them when
    /// the page returns home.
    /// </summary>
    [Tooltip("图鉴动画")]public BulletHandbookAnim bulletHandbookAnim;

    /// <summary>
    /// Each button list is matched by position with the introduction list of the same category
    /// below and with the animation list of the same category in BulletHandbookAnim. The three
    /// lists must be ordered alike, and the other two must be at least as long as the button list.
    /// </summary>
    [Header("按键列表"),Header("植物子弹")]
    [Tooltip("星星子弹")] public List<Button> starBulletList;
    [Tooltip("穿透子弹")] public List<Button> penetrateBulletList;
    [Tooltip("追踪子弹")] public List<Button> traceBulletList;
    [Tooltip("抛投子弹")] public List<Button> throwBulletList;
    [Tooltip("弹射子弹")] public List<Button> catapultBulletList;
    [Tooltip("其他子弹")] public List<Button> otherBulletList;

    [Header("僵尸子弹")]
    [Tooltip("其他子弹")] public List<Button> zombieOtherBulletList;
    //---------------------------------------------------

    [Header("介绍列表"),Header("植物子弹")]
    [Tooltip("星星子弹")] public List<GameObject> starBulletIntroductionList;
    [Tooltip("穿透子弹")] public List<GameObject> penetrateBulletIntroductionList;
    [Tooltip("追踪子弹")] public List<GameObject> traceBulletIntroductionList;
    [Tooltip("抛投子弹")] public List<GameObject> throwBulletIntroductionList;
    [Tooltip("弹射子弹")] public List<GameObject> catapultBulletIntroductionList;
    [Tooltip("其他子弹")] public List<GameObject> otherBulletIntroductionList;

    [Header("僵尸子弹")]
    [Tooltip("其他子弹")] public List<GameObject> zombieOtherBulletIntroductionList;

    [Space]
    [Tooltip("返回首页按键")] public Button returnHomePageButton;

    void Start()
    {
        // If the animation object starts inactive, activating it here lets its own Start run and
        // hide every animation, so the page opens with no panel and no animation showing.
        bulletHandbookAnim.gameObject.SetActive(true);
        CloseAllIntroduction();
        // Start runs once per component, so each button receives its listener a single time;
        // AddListener adds to existing listeners rather than replacing them.
        GetButtonFunction();
    }

    /// <summary>
    /// 给所有按键绑定点击之后发生的函数
    /// </summary>
    private void GetButtonFunction()
    {
        for (int i = 0; i < starBulletList.Count; i++)
        {
            // IndexOf returns the first position holding this Button, which equals i unless the
            // same Button appears earlier in the list.
            int index = starBulletList.IndexOf(starBulletList[i]);
            // index is a fresh local each pass, so each lambda captures its own index rather than
            // the final value of i.
            starBulletList[i].onClick.AddListener(() => OpenStarBulletIntroductionBy(index));
        }

        for (int i = 0; i < penetrateBulletList.Count; i++)
        {
            int index = penetrateBulletList.IndexOf(penetrateBulletList[i]);
            penetrateBulletList[i].onClick.AddListener(() => OpenPenetrateBulletIntroductionBy(index));
        }

        for (int i = 0; i < traceBulletList.Count; i++)
        {
            int index = traceBulletList.IndexOf(traceBulletList[i]);
            traceBulletList[i].onClick.AddListener(() => OpenTraceBulletIntroductionBy(index));
        }

        for (int i = 0; i < throwBulletList.Count; i++)
        {
            int index = throwBulletList.IndexOf(throwBulletList[i]);
            throwBulletList[i].onClick.AddListener(() => OpenThrowBulletIntroductionBy(index));
        }

        for (int i = 0; i < catapultBulletList.Count; i++)
        {
            int index = catapultBulletList.IndexOf(catapultBulletList[i]);
            catapultBulletList[i].onClick.AddListener(() => OpenCatapultBulletIntroductionBy(index));
        }

        for (int i = 0; i < otherBulletList.Count; i++)
        {
            int index = otherBulletList.IndexOf(otherBulletList[i]);
            otherBulletList[i].onClick.AddListener(() => OpenOtherBulletIntroductionBy(index));
        }

        for (int i = 0; i < zombieOtherBulletList.Count; i++)
        {
            int index = zombieOtherBulletList.IndexOf(zombieOtherBulletList[i]);
            zombieOtherBulletList[i].onClick.AddListener(() => OpenZombieOtherBulletIntroductionBy(index));
        }

        // Panels and animations are cleared before HandbookUIManager shows its home page, so
        // nothing from this page stays active.
        returnHomePageButton.onClick.AddListener(() =>
        {
            CloseAllIntroduction();
            bulletHandbookAnim.CloseAllAnim();
            HandbookUIManager.Instance.OpenHandbookHomePage();
            AudioManager.Instance.PlayLightClickSfx();
        });

    }

    /// <summary>
    /// Example: clicking the third star button passes 2, which activates
    /// starBulletIntroductionList[2] and starBulletAnimList[2]. An index at or past either list's
    /// count throws ArgumentOutOfRangeException from the List indexer.
    /// </summary>
    private void OpenStarBulletIntroductionBy(int _bulletIndex) 
    {
        // Hiding everything first keeps at most one introduction visible across all seven
        // categories, whichever category was open before.
        CloseAllIntroduction();
        starBulletIntroductionList[_bulletIndex].SetActive(true);
        bulletHandbookAnim.OpenStarBulletAnimBy(_bulletIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenPenetrateBulletIntroductionBy(int _bulletIndex)
    {
        CloseAllIntroduction();
        penetrateBulletIntroductionList[_bulletIndex].SetActive(true);
        bulletHandbookAnim.OpenPenetrateBulletAnimBy(_bulletIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenTraceBulletIntroductionBy(int _bulletIndex)
    {
        CloseAllIntroduction();
        traceBulletIntroductionList[_bulletIndex].SetActive(true);
        bulletHandbookAnim.OpenTraceBulletAnimBy(_bulletIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenThrowBulletIntroductionBy(int _bulletIndex)
    {
        CloseAllIntroduction();
        throwBulletIntroductionList[_bulletIndex].SetActive(true);
        bulletHandbookAnim.OpenThrowBulletAnimBy(_bulletIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenCatapultBulletIntroductionBy(int _bulletIndex)
    {
        CloseAllIntroduction();
        catapultBulletIntroductionList[_bulletIndex].SetActive(true);
        bulletHandbookAnim.OpenCatapultBulletAnimBy(_bulletIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenOtherBulletIntroductionBy(int _bulletIndex)
    {
        CloseAllIntroduction();
        otherBulletIntroductionList[_bulletIndex].SetActive(true);
        bulletHandbookAnim.OpenOtherBulletAnimBy(_bulletIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenZombieOtherBulletIntroductionBy(int _bulletIndex)
    {
        CloseAllIntroduction();
        // Zombie bullets follow the same pattern as plant bullets, with their own button,
        // introduction and animation lists.
        zombieOtherBulletIntroductionList[_bulletIndex].SetActive(true);
        bulletHandbookAnim.OpenZombieOtherBulletAnimBy(_bulletIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    /// <summary>
    /// Walks the introduction lists of all seven categories and deactivates every entry; an empty
    /// list is simply skipped.
    /// </summary>
    private void CloseAllIntroduction()
    {
        for (int i = 0; i < starBulletIntroductionList.Count; i++)
        {
            starBulletIntroductionList[i].SetActive(false);
        }

        for (int i = 0; i < penetrateBulletIntroductionList.Count; i++)
        {
            penetrateBulletIntroductionList[i].SetActive(false);
        }

        for (int i = 0; i < traceBulletIntroductionList.Count; i++)
        {
            traceBulletIntroductionList[i].SetActive(false);
        }

        for (int i = 0; i < throwBulletIntroductionList.Count; i++)
        {
            throwBulletIntroductionList[i].SetActive(false);
        }

        for (int i = 0; i < catapultBulletIntroductionList.Count; i++)
        {
            catapultBulletIntroductionList[i].SetActive(false);
        }
        
        for (int i = 0; i < otherBulletIntroductionList.Count; i++)
        {
            otherBulletIntroductionList[i].SetActive(false);
        }
        for (int i = 0; i < zombieOtherBulletIntroductionList.Count; i++)
        {
            zombieOtherBulletIntroductionList[i].SetActive(false);
        }
    }
}
