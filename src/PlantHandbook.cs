/*
 * Runs the plant handbook page with three card tiers, each a button list paired by index with an
 * introduction list and a PlantHandbookAnim animation list. A click hides every introduction,
 * shows the chosen one and plays the matching animation; the return button clears both before
 * opening the handbook home page through HandbookUIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlantHandbook : MonoBehaviour
{
    [Tooltip("图鉴动画")]public PlantHandbookAnim plantHandbookAnim;
    [Tooltip("基础卡片按键列表")]public List<Button> whiteCardList;
    [Tooltip("随机卡片按键列表")]public List<Button> greenCardList;
    [Tooltip("稀有卡片按键列表")]public List<Button> purpleCardList;

    [Space]
    [Tooltip("基础卡片介绍列表")]public List<GameObject> whiteCardIntroductionList;
    [Tooltip("随机卡片介绍列表")]public List<GameObject> greenCardIntroductionList;
    [Tooltip("稀有卡片介绍列表")]public List<GameObject> purpleCardIntroductionList;

    [Space]
    [Tooltip("返回首页按键")]public Button returnHomePageButton;

    private void Start()
    {
        CloseAllIntroduction();
        // Introductions are hidden before listeners are added, so the page opens with none shown.
        GetButtonFunction();
    }

    private void GetButtonFunction()
    {
        for(int i = 0;i < whiteCardList.Count;++i)
        {
            // Each listener captures its own local index; capturing i would give every button the
            // final loop value.
            int index = whiteCardList.IndexOf(whiteCardList[i]);
            whiteCardList[i].onClick.AddListener(() => OpenWhiteCardIntroductionBy(index));
        }
        for(int i = 0;i< greenCardList.Count;++i)
        {
            int index = greenCardList.IndexOf(greenCardList[i]);
            greenCardList[i].onClick.AddListener(() => OpenGreenCardIntroductionBy(index));
        }
        for(int i = 0;i < purpleCardList.Count;++i)
        {
            int index = purpleCardList.IndexOf(purpleCardList[i]);
            purpleCardList[i].onClick.AddListener(() => OpenPurpleCardIntroductionBy(index));
        }

        // Clearing both introductions and animations leaves the page blank for its next visit.
        returnHomePageButton.onClick.AddListener(() =>
        {
            CloseAllIntroduction();
            plantHandbookAnim.CloseAllAnim();
            HandbookUIManager.Instance.OpenHandbookHomePage();
            AudioManager.Instance.PlayLightClickSfx();
        });
    }

    private void OpenWhiteCardIntroductionBy(int _cardIndex)
    {
        CloseAllIntroduction();
        // Index i of whiteCardList, whiteCardIntroductionList and the white animation list must
        // refer to the same card; a shorter list throws here.
        whiteCardIntroductionList[_cardIndex].SetActive(true);
        plantHandbookAnim.OpenWhiteCardAnimBy(_cardIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenGreenCardIntroductionBy(int _cardIndex)
    {
        CloseAllIntroduction();
        greenCardIntroductionList[_cardIndex].SetActive(true);
        plantHandbookAnim.OpenGreenCardAnimBy(_cardIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void OpenPurpleCardIntroductionBy(int _cardIndex)
    {
        CloseAllIntroduction();
        purpleCardIntroductionList[_cardIndex].SetActive(true);
        plantHandbookAnim.OpenPurpleCardAnimBy(_cardIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    /// <summary>
    /// Only introductions are hidden here; animations are switched by PlantHandbookAnim, which
    /// clears its own lists.
    /// </summary>
    private void CloseAllIntroduction()
    {
        for(int i = 0;i < whiteCardIntroductionList.Count;i++)
        {
            whiteCardIntroductionList[i].SetActive(false);
        }

        for(int i = 0;i < greenCardIntroductionList.Count;i++)
        {
            greenCardIntroductionList[i].SetActive(false);
        }

        for(int i = 0;i < purpleCardIntroductionList.Count;i++)
        {
            purpleCardIntroductionList[i].SetActive(false);
        }
    }
}
