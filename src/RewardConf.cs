/*
 * Stores Reward references for plant cards, card fragments, tools, a note and a trophy in one
 * asset made from the Create menu. It has no logic and only holds what the Inspector assigns.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "战利品配置", menuName = "战利品配置")]
public class RewardConf : ScriptableObject
{

    [Header("战利品")]
    public Reward 水瓶葵卡片;
    public Reward 双子樱桃卡片;
    public Reward 巨蟹坚果卡片;
    public Reward 天龙地雷卡片;
    public Reward 小熊菇卡片;
    public Reward 大熊菇卡片;
    public Reward 处女菇卡片;
    public Reward 魔法天蝎卡片;
    public Reward 寒冰仙后卡片;
    public Reward 狮子花卡片;
    public Reward 双发仙王卡片;
    public Reward 天秤树桩卡片;
    public Reward 白羊桃卡片;
    public Reward 金牛窝瓜卡片;
    public Reward 摩羯仙人卡片;
    public Reward 双鱼莲叶卡片;
    public Reward 牧夫菇卡片;
    public Reward 猎犬水草卡片;
    public Reward 天炉辣椒卡片;
    public Reward 小犬地刺卡片;
    public Reward 盾牌高坚卡片;
    public Reward 北冕咖啡卡片;
    public Reward 双向巨蛇卡片;
    public Reward 海豚菇卡片;

    /// <summary>
    /// Fragment rewards are kept under their own header, apart from the full card rewards above.
    /// </summary>
    [Header("卡片碎片战利品")]
    public Reward 神射手碎片;
    public Reward 月灵水瓶碎片;
    public Reward 舰莲双鱼碎片;

    /// <summary>
    /// Tools and other items follow after a gap.
    /// </summary>
    [Space]
    public Reward 铲子;
    public Reward 手套;
    public Reward 星光转换机;
    public Reward 纸条;

    [Space]
    public Reward 奖杯;
}
