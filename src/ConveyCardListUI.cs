/*
 * Runs a conveyor of plant cards. It lays out invisible slot markers, and while it runs it spawns
 * a random card type from conveyCardTypeList at a fixed point every intervalTime seconds as long
 * as a slot is free. Each frame it slides card i toward slot i. EnableCardList starts spawning and
 * movement and slides the bar in; DisableCardList stops both.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ConveyCardListUI : MonoBehaviour
{
    [Tooltip("传送带可容纳的卡片数量")]
    public int cardsTroughNum;
    [Tooltip("卡片槽背景父对象")]
    public GameObject cardsTrougBgFather;
    [Tooltip("传送带卡片父对象")]
    public GameObject conveyCardFather;
    [Tooltip("传送带生成间隔时间")]
    public float intervalTime = 10f;
    [Tooltip("传送卡片的移动速度")]
    public float conveyCardSpeed = 0.05f;

    [Header("传送带卡槽")]
    [Tooltip("当前关卡所含有的传送带卡片类型")]
    public List<Card> conveyCardTypeList = new List<Card>();
    [Tooltip("卡片槽背景列表")]
    public List<GameObject> cardsTrougBgList = new List<GameObject>();
    [Tooltip("传送带卡片列表")]
    public List<Card> conveyCardList;
    [Tooltip("生成卡片的位置")]
    public Transform createCardTransform;

    /// <summary>
    /// Counts down to the next spawn. It is reset to intervalTime after each spawn and set to zero
    /// on enable, so the first card appears on the next frame.
    /// </summary>
    private float intervalTimer = 10f;
    private bool isStartConvey = false;    // 传送带正常传送

    private void Start()
    {
        CreateCardsBg();
        isStartConvey = false;
    }
    private void Update()
    {
        if (isStartConvey)
        {
            // The countdown pauses while every slot holds a card and resumes from where it stopped
            // once one frees up.
            if (conveyCardList.Count < cardsTroughNum)
            {
                intervalTimer -= Time.deltaTime;
                if (intervalTimer <= 0)
                {
                    intervalTimer = intervalTime;
                    ConveyCard();
                }
            }
            ConveyCardMoveUpdate();
        }

    }

    /// <summary>
    /// 启用和禁用传送带卡片表
    /// </summary>
    public void EnableCardList()
    {
        isStartConvey = true;
        intervalTimer = 0;
        transform.DOLocalMoveY(470, 0.5f);
    }
    public void DisableCardList()
    {
        isStartConvey = false;
    }

    /// <summary>
    /// 在传送带上生成背景框
    /// </summary>
    private void CreateCardsBg()
    {
        for (int i = 0; i < cardsTroughNum; i++)
        {
            GameObject temp = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.cardBg);
            temp.transform.SetParent(cardsTrougBgFather.transform, false);
            temp.name = "卡片背景" + i.ToString();
            cardsTrougBgList.Add(temp);
        }

        for (int i = 0; i < cardsTrougBgList.Count; i++)
        {
            // Alpha zero keeps the slots invisible; they serve only as target positions for the
            // moving cards.
            cardsTrougBgList[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }

    /// <summary>
    /// 传送带生成植物卡片
    /// </summary>
    private void ConveyCard()
    {
        // The integer overload excludes the upper bound, so the index always falls within the type
        // list.
        int index = Random.Range(0, conveyCardTypeList.Count);
        Card temp = PoolManager.Instance.GetObj(
            CardUIManager.Instance.GetPlantCardByPlantType(conveyCardTypeList[index].plantType).gameObject
            ).GetComponent<Card>();
        // The pooled plant card is turned into its conveyor form before it is placed at the spawn
        // point.
        temp.TransToConveyCard();
        temp.transform.SetParent(conveyCardFather.transform, false);
        temp.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        temp.transform.position = createCardTransform.position;
        conveyCardList.Add(temp);
    }

    /// <summary>
    /// 卡片移动，直到移动到当前卡片槽为止
    /// </summary>
    private void ConveyCardMoveUpdate()
    {
        if (isStartConvey)
        {
            for (int i = 0; i < conveyCardList.Count; i++)
            {
                // Card i always targets slot i, so list order is slot order. A card only moves
                // while it is right of its slot, moving left at conveyCardSpeed world units per
                // second (0.05 by default).
                if (conveyCardList[i].transform.position.x > cardsTrougBgList[i].transform.position.x)
                {
                    conveyCardList[i].transform.position = Vector2.MoveTowards(conveyCardList[i].transform.position,
                        cardsTrougBgList[i].transform.position, conveyCardSpeed * Time.deltaTime);
                }
            }
        }


    }
}
