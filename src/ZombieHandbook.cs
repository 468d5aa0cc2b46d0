/*
 * Runs the zombie handbook page: each zombie button shows the introduction at its list position
 * and asks ZombieHandbookAnim to play the animation at that same index, hiding any previous
 * introduction first. The return button clears both and opens the handbook home page through
 * HandbookUIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZombieHandbook : MonoBehaviour
{
    [Tooltip("图鉴动画")]public ZombieHandbookAnim zombieHandbookAnim;
    [Tooltip("僵尸卡片按键列表")]public List<Button> zombieCardList = new List<Button>();

    [Tooltip("僵尸卡片介绍列表")]public List<GameObject> zombieCardIntroductionList = new List<GameObject>(); 

    [Space]
    [Tooltip("返回首页按键")]public Button returnHomePageButton;

    // Start is called before the first frame update
    void Start()
    {
        // Activated so its animations can show; on first activation its Start turns them all off.
        zombieHandbookAnim.gameObject.SetActive(true);
        CloseAllIntroduction();
        GetButtonFunction();
    }

    private void GetButtonFunction()
    {
        for(int i = 0;i < zombieCardList.Count;++i)
        {
            int index = zombieCardList.IndexOf(zombieCardList[i]);
            zombieCardList[i].onClick.AddListener(() => OpenZombieIntroduction(index));
        }

        returnHomePageButton.onClick.AddListener(() =>
        {
            CloseAllIntroduction();
            zombieHandbookAnim.CloseAllAnim();
            HandbookUIManager.Instance.OpenHandbookHomePage();
            AudioManager.Instance.PlayLightClickSfx();
        });
    }

    private void OpenZombieIntroduction(int _cardIndex)
    {
        CloseAllIntroduction();
        // zombieCardIntroductionList and the animation list must have an entry for every button
        // index, or this throws.
        zombieCardIntroductionList[_cardIndex].SetActive(true);
        zombieHandbookAnim.OpenZombieAnimBy(_cardIndex);
        AudioManager.Instance.PlayLightClickSfx();
    }

    private void CloseAllIntroduction()
    {
        for(int i = 0;i < zombieCardIntroductionList.Count;i++)
        {
            zombieCardIntroductionList[i].SetActive(false);
        }
    }
}
