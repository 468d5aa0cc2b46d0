/*
 * Holds the scene's star light count and drops pickups from the sky on a timer. StartProduce sets
 * one of two flags from LVManager's day state and level type. Update then runs either the
 * star-light drop or the seed-rain card drop each frame, until StopProduce clears both flags. Both
 * drops share produceTimer and pick a start point inside sunBox's renderer bounds and a landing
 * height inside sunTargetPosition's. AddSun and SubSun change sunPoint and ask CardUIManager to
 * refresh its text.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SunManager : MonoBehaviour
{
    #region 单例
    public static SunManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        // The flags are cleared on Awake, so nothing drops until StartProduce is called.
        isStartProduceStarLight = false;
        isStartProduceCard = false;
    }
    #endregion

    public int sunPoint;

    [Header("掉落时间及计时器")]    
    public float produceTime;
    private bool isStartProduceStarLight = false;
    private bool isStartProduceCard = false;
    [SerializeField] private float produceTimer = 0f;

    [Header("星光孵化器")]
    public GameObject sunBox;
    [Header("星光降落范围")]
    public GameObject sunTargetPosition;

    private int sunSort = 0;
    /// <summary>
    /// Wraps back to 0 once set above 100, so the value stays within 0–100: setting 101 stores 0.
    /// </summary>
    public int SunSort
    {
        get { return sunSort; }
        set
        {
            sunSort = value;
            if (sunSort > 100)
            { sunSort = 0; }
        }
    }
    private void Update()
    {
        //星光掉落
        if (isStartProduceStarLight)
        {
            ProduceStarLightUpdate();
        }

        if (isStartProduceCard)
        {
            ProduceCardUpdate();
        }
    }

    public void StartProduce()
    {
        //只有在冒险和挑战的晚上，需要卡片游戏才会自动掉落星光
        if (!LVManager.Instance.IsDay && (LVManager.Instance.levelType == LevelType.正常游戏|| LVManager.Instance.levelType == LevelType.斗转星移游戏 || LVManager.Instance.levelType == LevelType.锁定卡片游戏))
        {
            isStartProduceStarLight = true;
        }

        //种子雨掉落物只有这一种输入模式
        if (LVManager.Instance.levelType == LevelType.种子雨游戏)
        {
            // This check ignores IsDay, so seed rain drops cards by day or night.
            isStartProduceCard = true;
        }
    }

    public void StopProduce()
    {
        isStartProduceStarLight = false;
        isStartProduceCard = false;
    }

    /// <summary>
    /// 增加星光
    /// </summary>
    /// <param name="_point"></param>
    public void AddSun(int _point)
    {
        // The cap is checked before adding, so the total can pass 99000 by one call's amount:
        // 98990 + 50 gives 99040, and later adds are ignored. SubSun mirrors this at -99000.
        if (sunPoint < 99000) 
        { 
            sunPoint += _point;
            CardUIManager.Instance.UpdateSunPointText();
        }
    }

    /// <summary>
    /// 减少星光
    /// </summary>
    /// <param name="_point"></param>
    public void SubSun(int _point)
    {
        if (sunPoint > -99000)
        {
            sunPoint -= _point;
            CardUIManager.Instance.UpdateSunPointText();
        }
    }



    //会自动掉落星光的update函数
    private void ProduceStarLightUpdate()
    {
        // Time.deltaTime follows Time.timeScale, so pause and the speed toggles stretch or stop
        // the drop interval. With produceTimer at 0, the first drop comes on the first frame after
        // StartProduce.
        produceTimer -= Time.deltaTime;
        if (produceTimer <= 0)
        {
            if (MistManager.Instance != null && MistManager.Instance.isThickFog)     //如果处于大雾状态，星光掉落间隔时间加倍
            {
                produceTimer = produceTime*2;
            }
            else
            { 
                produceTimer = produceTime;
            }
            Vector3 moveStartPos = MoveStartPos();
            float targetPosY = TargetPosY();

            Sun newSun;
            // Integer Random.Range excludes its upper bound and gives 0–99, so 25 of the 100
            // values pick the big star light.
            if (Random.Range(0, 100) < 25)   //大星光
            {
                newSun = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.bigStarLight).GetComponent<Sun>();
            }
            else  //中星光
            {
                newSun = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.mediumStarLight).GetComponent<Sun>();
            }

            newSun.transform.position = moveStartPos;
            // The start position is already applied, so the same vector is reused as the target. X
            // and Z stay the same and only Y changes, which gives a straight vertical fall.
            moveStartPos.y = targetPosY;

            newSun.InitSun();
            newSun.LinearTo(moveStartPos);
        }
    }

    private void ProduceCardUpdate()
    {
        produceTimer -= Time.deltaTime;
        if (produceTimer <= 0f)
        {
            // Unlike star light, card drops keep their interval in fog.
            produceTimer = produceTime;
            Vector3 moveStartPos = MoveStartPos();
            float targetPosY = TargetPosY();

            // Integer Range excludes Count, so every index is valid; an empty seedRainCardList
            // would make the lookup throw.
            int cardOrder = Random.Range(0, CardUIManager.Instance.seedRainCardList.Count);
            Card newCard = PoolManager.Instance.GetObj(CardUIManager.Instance.seedRainCardList[cardOrder].gameObject).GetComponent<Card>();
            newCard.InitSeedRainCard(moveStartPos, targetPosY, 12f);
        }
    }

    private Vector3 MoveStartPos()
    {
        Vector3 targetSize = sunBox.transform.GetComponent<Renderer>().bounds.size;
        float startPosX = Random.Range(sunBox.transform.position.x - targetSize.x / 2, sunBox.transform.position.x + targetSize.x / 2);
        float startPosY = Random.Range(sunBox.transform.position.y - targetSize.y / 2, sunBox.transform.position.y + targetSize.y / 2);
        // X and Y are uniform within the box's world-space bounds, and Z is fixed at -1.
        Vector3 startPos = new Vector3(startPosX, startPosY, -1f);
        return startPos;
    }

    private float TargetPosY()
    {
        Vector3 targetSize = sunTargetPosition.transform.GetComponent<Renderer>().bounds.size;
        float targetPosY = Random.Range(sunTargetPosition.transform.position.y - targetSize.y / 2, sunTargetPosition.transform.position.y + targetSize.y / 2);
        return targetPosY;
    }
}
