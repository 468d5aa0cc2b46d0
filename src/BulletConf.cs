/*
 * Holds prefab references for plant, zombie and neutral bullets in one Unity asset made through
 * the Create menu entry declared by CreateAssetMenu. The class has no logic: its fields are
 * assigned in the Inspector and read by whatever code holds the asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "子弹配置", menuName = "子弹配置")]
public class BulletConf : ScriptableObject
{
    /// <summary>
    /// The two stacked Header attributes draw two captions, the group title first and then the
    /// plant subgroup, above the first field.
    /// </summary>
    [Header("子弹")]
    [Header("植物子弹")]
    [Tooltip("星星子弹")]
    public GameObject starBullet;
    [Tooltip("粉色星星子弹")]
    public GameObject pinkStarBullet;
    [Tooltip("金箭子弹")]
    public GameObject arrowBullet;
    [Tooltip("寒冰星星子弹")]
    public GameObject snowStarBullet;
    [Tooltip("火焰星星子弹")]
    public GameObject fireStarBullet;
    [Tooltip("雷电星星子弹")]
    public GameObject raidenStarBullet;
    [Tooltip("火箭子弹")]
    public GameObject fireArrowBullet;
    [Tooltip("星焰子弹")]
    public GameObject starFlameBullet;
    [Tooltip("孢子子弹")]
    public GameObject sporeBullet;
    [Tooltip("毒孢子子弹")]
    public GameObject poisonedSporeBullet;
    [Tooltip("气泡子弹")]
    public GameObject bubbleBullet;
    [Tooltip("毒气泡子弹")]
    public GameObject poisonedBubbleBullet;
    [Tooltip("白灵尖刺子弹")]
    public GameObject whiteSpikeBullet;
    [Tooltip("鳄梨冲刺子弹")]
    public GameObject avocadoSprintBullet;
    [Tooltip("月灵子弹")]
    public GameObject moonElfBullet;
    [Tooltip("羊角子弹")]
    public GameObject ramHornBullet;
    [Tooltip("莲蓬子弹")]
    public GameObject lotusSeedpodBullet;
    [Tooltip("蟹钳子弹")]
    public GameObject crabClawBullet;
    [Tooltip("鱼雷子弹")]
    public GameObject torpedoBullet;
    [Tooltip("大型鱼雷子弹")]
    public GameObject bigTorpedoBullet;
    [Tooltip("猎犬水草子弹")]
    public GameObject canesVenaticiKelpBullet;
    [Tooltip("治愈回力标子弹")]
    public GameObject healBoomerangeBullet;

    [Header("僵尸子弹")]
    [Tooltip("橄榄球子弹")]
    public GameObject footballBullet;
    [Tooltip("蓝橄球子弹")]
    public GameObject blueFootballBullet;

    [Header("中立子弹")]
    [Tooltip("触电子弹")]
    public GameObject electricShockBullet;

    /// <summary>
    /// Space adds a gap before the list section so it stands apart from the single prefab fields.
    /// </summary>
    [Space]
    [Header("子弹列表")]
    [Tooltip("所有星星类子弹")]
    public List<StarBullet> allStarBulletList;
}
