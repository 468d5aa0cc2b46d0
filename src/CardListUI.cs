/*
 * Holds the cards chosen before battle. Start fills the trough with pooled background frames, one
 * per slot. The battle flow then slides the list in with ShowCardList and switches all cards on or
 * off together with EnableCardList and DisableCardList. Rare cards get a star cost that rises with
 * how many of that plant are on the field, and this cost can be reset to the defaults.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 卡槽：开局前选好的卡片放在这里，战斗中点击这里的卡片种植
/// </summary>
public class CardListUI : MonoBehaviour
{
    [Tooltip("卡槽可容纳的卡片数量")]
    public int cardsTroughNum = 8;
    [Tooltip("卡片槽背景父对象")]
    public GameObject cardsTrougBgFather;
    [Tooltip("稀有卡片每多一株增加的星光")]
    public int rareCardCostIncrease = 50;

    [Header("卡槽")]
    [Tooltip("卡槽中的卡片")]
    public List<Card> cardList = new List<Card>();
    [Tooltip("卡片槽背景列表")]
    public List<GameObject> cardsTrougBgList = new List<GameObject>();
    [HideInInspector]
    public int currentCardsNum = 0;

    private void Start()
    {
        CreateCardsBg();
    }

    /// <summary>
    /// 在卡槽上生成背景框
    /// </summary>
    private void CreateCardsBg()
    {
        for (int i = 0; i < cardsTroughNum; i++)
        {
            GameObject temp = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.cardBg);
            // Passing false keeps each frame's local position, so it lays out under the parent
            // instead of holding its world position.
            temp.transform.SetParent(cardsTrougBgFather.transform, false);
            temp.name = "卡槽背景" + i.ToString();
            cardsTrougBgList.Add(temp);
        }
    }

    /// <summary>
    /// 卡槽滑入镜头
    /// </summary>
    public void ShowCardList()
    {
        // The tween runs over half a second and does not block the caller.
        transform.DOLocalMoveY(470, 0.5f);
    }

    /// <summary>
    /// 战斗开始：卡片进入冷却，之后可以种植
    /// </summary>
    public void EnableCardList()
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            cardList[i].EnableCard();
        }
    }

    /// <summary>
    /// 战斗结束或开局前：卡片静默
    /// </summary>
    public void DisableCardList()
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            cardList[i].DisableCard();
        }
    }

    /// <summary>
    /// 稀有卡片恢复初始所需星光
    /// </summary>
    public void ResetAllPurpleCardCost()
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            // Only rare cards are reset; every other card keeps its current cost.
            if (cardList[i].cardQualityType == PlantQualityType.稀有植物)
            {
                cardList[i].currentNeedSunPoint = cardList[i].defaultNeedSunPoint;
            }
        }
    }

    /// <summary>
    /// 场上每多一株这种稀有植物，它的卡片所需星光就多一些
    /// </summary>
    public void UpdateRareCardCost(PlantType _plantType, int _plantNum)
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].plantType == _plantType)
            {
                // For example, a default of 100, an increase of 50 and two such plants on the
                // field gives 200. Every card of this plant type is updated, whatever its quality.
                cardList[i].currentNeedSunPoint = cardList[i].defaultNeedSunPoint + rareCardCostIncrease * _plantNum;
            }
        }
    }
}
