/*
 * Holds prefab references for plants, boxes, upgraded plants and bowling plants in an asset made
 * from the Create menu, plus three lists typed to the Plant component. The single fields and the
 * lists are separate; nothing here links them, so each must be filled in the Inspector on its own.
 * There is no logic.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "植物配置", menuName = "植物配置")]
public class PlantConf : ScriptableObject
{
    [Header("植物")]
    [Tooltip("平方射手")]
    public GameObject peaShooter;
    [Tooltip("水瓶葵")]
    public GameObject sunflower;
    [Tooltip("双子樱桃")]
    public GameObject geminiCherry;
    [Tooltip("巨蟹坚果")]
    public GameObject cancerNut;
    [Tooltip("天龙地雷")]
    public GameObject dracoMine;
    [Tooltip("小熊菇")]
    public GameObject ursaMinorShroom;
    [Tooltip("大熊菇")]
    public GameObject ursaMajorShroom;
    [Tooltip("处女菇")]
    public GameObject virgoShroom;
    [Tooltip("魔法天蝎")]
    public GameObject magicScorpio;
    [Tooltip("寒冰仙后")]
    public GameObject snowCassiopeia;
    [Tooltip("狮子花")]
    public GameObject leoFlower;
    [Tooltip("双发仙王")]
    public GameObject twinCepheus;
    [Tooltip("天秤树桩")]
    public GameObject libraWood;
    [Tooltip("白羊桃")]
    public GameObject ariesCarambola;
    [Tooltip("金牛窝瓜")]
    public GameObject taurusSquash;
    [Tooltip("摩羯仙人")]
    public GameObject capricornCactus;
    [Tooltip("双鱼莲叶")]
    public GameObject piscesLilyPad;
    [Tooltip("牧夫菇")]
    public GameObject bootesShroom;
    [Tooltip("猎犬水草")]
    public GameObject canesVenaticiKelp;
    [Tooltip("天炉辣椒")]
    public GameObject fornaxChili;
    [Tooltip("小犬地刺")]
    public GameObject canisMinorSpikeweed;
    [Tooltip("盾牌高坚")]
    public GameObject scutumTallNut;
    [Tooltip("北冕咖啡")]
    public GameObject coronaBorealisCoffeeBean;
    [Tooltip("双向巨蛇")]
    public GameObject splitSerpens;
    [Tooltip("海豚菇")]
    public GameObject dolphinShroom;
    [Tooltip("天坛路灯")]
    public GameObject heavenSeatTemplePlantern;
    /// <summary>
    /// Space blocks split the plant fields into groups in the Inspector without changing how they
    /// are stored.
    /// </summary>
    [Space]
    [Tooltip("随机盒子")]
    public GameObject randomBox;
    [Tooltip("黄道盒子")]
    public GameObject zodiacBox;
    [Tooltip("彩虹模仿者")]
    public GameObject rainbowImitator;

    [Space]
    [Tooltip("空间鳄梨")]
    public GameObject spaceAvocado;
    [Tooltip("神射手")]
    public GameObject marksman;
    [Tooltip("月灵水瓶")]
    public GameObject moonAquarius;
    [Tooltip("舰莲双鱼")]
    public GameObject warshipPisces;

    /// <summary>
    /// The two bowling variants are separate prefabs from the normal plant fields.
    /// </summary>
    [Space]
    [Tooltip("巨蟹坚果保龄球")]
    public GameObject cancerNutBowling;
    [Tooltip("爆炸坚果保龄球")]
    public GameObject boomNutBowling;

    /// <summary>
    /// The list fields below are typed to the Plant component rather than GameObject, so only
    /// prefabs carrying Plant can be assigned.
    /// </summary>
    [Header("植物列表")]
    [Tooltip("所有植物列表")]
    public List<Plant> allPlantList;
    [Tooltip("黄道植物列表")]
    public List<Plant> allZodiacPlantList;
    [Tooltip("所有蘑菇列表")]
    public List<Plant> allShroomPlantList;
}
