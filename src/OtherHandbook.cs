/*
 * Runs the handbook page for star light, props, obstacles and abnormal states: each category has a
 * button list and a parallel introduction list, and a click shows that one introduction and asks
 * OtherHandbookAnim to play the animation at the same index. Before showing anything, every
 * introduction is hidden, so at most one is visible, and the return button clears both
 * introductions and animations before handing back to HandbookUIManager's home page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OtherHandbook : MonoBehaviour
{
    [Tooltip("图鉴动画")]public OtherHandbookAnim otherHandbookAnim;

    [Header("按键列表")]
    [Tooltip("星光按键列表")]public List<Button> starLightList;
    [Tooltip("道具按键列表")] public List<Button> propList;
    [Tooltip("障碍物按键列表")] public List<Button> obstacleList;
    [Tooltip("异常状态按键列表")] public List<Button> abnormalStateList;

    [Header("介绍列表")]
    [Tooltip("星光介绍列表")]public List<GameObject> starLightIntroductionList;
    [Tooltip("道具介绍列表")]public List<GameObject> propIntroductionList;
    [Tooltip("障碍物介绍列表")] public List<GameObject> obstacleIntoducionList;
    [Tooltip("异常状态介绍列表")] public List<GameObject> abnormalStateIntroductionList;

    [Space]
    [Tooltip("返回首页按键")]public Button returnHomePageButton;

    private void Start()
    {
        // Makes sure the animation object is active so the animations it turns on can show; on
        // first activation its Start turns all animations off.
        otherHandbookAnim.gameObject.SetActive(true);
        CloseAllIntroduction();
        GetButtonFunction();
    }

    private void GetButtonFunction()
    {
        for(int i = 0;i < starLightList.Count;++i)
        {
            // The local copy per iteration gives each listener its own index, used for both the
            // introduction and the animation lists.
            int index = starLightList.IndexOf(starLightList[i]);
            starLightList[i].onClick.AddListener(() => OpenStarLightIntroductionBy(index));
        }

        for(int i = 0;i < propList.Count;++i)
        {
            int index = propList.IndexOf(propList[i]);
            propList[i].onClick.AddListener(() => OpenPropIntroductionBy(index));
        }

        for(int i = 0;i < obstacleList.Count;++i)
        {
            int index = obstacleList.IndexOf(obstacleList[i]);
            obstacleList[i].onClick.AddListener(() => OpenObstacleIntroductionBy(index));
        }

        for(int i = 0;i < abnormalStateList.Count;++i)
        {
            int index = abnormalStateList.IndexOf(abnormalStateList[i]);
            abnormalStateList[i].onClick.AddListener(() => OpenAbnormalIntroductionBy(index));
        }

        // Clearing introductions and animations first means the page is blank the next time it is
        // shown.
        returnHomePageButton.onClick.AddListener(() =>
        {
            CloseAllIntroduction();
            otherHandbookAnim.CloseAllAnim();
            HandbookUIManager.Instance.OpenHandbookHomePage();
            AudioManager.Instance.PlayLightClickSfx();
        });
    }

    private void OpenStarLightIntroductionBy(int _index)
    {
        CloseAllIntroduction();
        // The button, introduction and animation lists must line up by index; a shorter
        // introduction or animation list throws here.
        starLightIntroductionList[_index].SetActive(true);
        otherHandbookAnim.OpenStarLightAnimBy(_index);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenPropIntroductionBy(int _index)
    {
        CloseAllIntroduction();
        propIntroductionList[_index].SetActive(true);
        otherHandbookAnim.OpenPropAnimBy(_index);
        AudioManager.Instance.PlayLightClickSfx();

    }

    private void OpenObstacleIntroductionBy(int _index)
    {
        CloseAllIntroduction();
        obstacleIntoducionList[_index].SetActive(true);
        otherHandbookAnim.OpenObstacleAnimBy(_index);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenAbnormalIntroductionBy(int _index)
    {
        CloseAllIntroduction();
        abnormalStateIntroductionList[_index].SetActive(true);
        otherHandbookAnim.OpenAbnormalStateAnimBy(_index);
        AudioManager.Instance.PlayLightClickSfx();
    }

    /// <summary>
    /// Empty lists are skipped without error.
    /// </summary>
    private void CloseAllIntroduction()
    {
        for(int i = 0;i < starLightIntroductionList.Count;i++)
        {
            starLightIntroductionList[i].SetActive(false);
        }

        for(int i = 0;i< propIntroductionList.Count;i++)
        {
            propIntroductionList[i].SetActive(false);
        }

        for(int i = 0;i < obstacleIntoducionList.Count;++i)
        {
            obstacleIntoducionList[i].SetActive(false);
        }

        for(int i = 0;i < abnormalStateIntroductionList.Count;++i)
        {
            abnormalStateIntroductionList[i].SetActive(false);
        }
    }

    
}
