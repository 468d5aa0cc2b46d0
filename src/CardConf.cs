/*
 * Groups plant card prefabs into lists by quality, broad family and function, plus one list of all
 * plant cards, inside an asset made from the Create menu. It only stores data set in the
 * Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "卡片配置", menuName = "卡片配置")]
public class CardConf : ScriptableObject
{
    [Header("植物卡片")]  
    [Header("品质分级")]
    [Tooltip("所有白卡")]
    public List<GameObject> allWhitePlantsCardList = new List<GameObject>();
    [Tooltip("所有绿卡")]
    public List<GameObject> allGreenPlantsCardList = new List<GameObject>();
    [Tooltip("所有紫卡")]
    public List<GameObject> allPurplePlantsCardList = new List<GameObject>();
    [Header("大类分级")]
    [Tooltip("所有保龄球卡片")]
    public List<GameObject> allBowlingCardList = new List<GameObject>();
    [Tooltip("蘑菇卡片列表")]
    public List<GameObject> allShroomCardList = new List<GameObject>();
    [Header("功能分级")]
    [Tooltip("所有生产类植物卡片")]
    public List<GameObject> allProducePlantCardList = new List<GameObject>();
    [Tooltip("所有灰烬类植物卡片")]
    public List<GameObject> allAshesPlantCardList = new List<GameObject>();
    [Tooltip("所有防御类植物卡片")]
    public List<GameObject> allDefensePlantCardList = new List<GameObject>();
    [Tooltip("所有射击类植物卡片")]
    public List<GameObject> allShootPlantCardList = new List<GameObject>();

    [Header("所有植物卡片")]
    [Tooltip("所有植物卡片")]
    public List<GameObject> allPlantCardList = new List<GameObject>();
}
