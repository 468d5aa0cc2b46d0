/*
 * Collects prefabs for UI items, light pickups, effects, sign effects, particle effects, trails,
 * marks and obstacles in one ScriptableObject asset created from the Create menu. Fields are
 * grouped under Inspector headers and filled by hand, and callers fetch prefabs through it.
 * Utils.SplashScreen, for one, reads splashScreenEft through GameManager.Instance.GameConf and
 * takes an object for it from PoolManager. The class itself holds no state beyond these references
 * and runs no code.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "游戏配置", menuName = "游戏配置")]
public class GameConf : ScriptableObject
{
    [Header("UI")]
    [Tooltip("进度条旗帜")]
    public GameObject flag;
    [Tooltip("选卡背景图片")]
    public GameObject cardBg;
    [Tooltip("铲子")]
    public GameObject shovel;
    [Tooltip("手套")]
    public GameObject glove;
    [Tooltip("星光转换机（手上）")]
    public GameObject starConversionMachineInHand;
    [Tooltip("星光转换机")]
    public GameObject starConversionMachine;
    [Tooltip("僵尸遮罩")]
    public GameObject zombieMask;

    /// <summary>
    /// Three sizes of star light and a moon light are stored as separate prefabs rather than one
    /// prefab with a size setting.
    /// </summary>
    [Header("星光")]
    [Tooltip("中型星光")]
    public GameObject mediumStarLight;
    [Tooltip("大型星光")]
    public GameObject bigStarLight;
    [Tooltip("小型星光")]
    public GameObject smallStarLight;
    [Tooltip("月光")]
    public GameObject moonLight;

    [Header("动画特效")]
    [Tooltip("化为群星吧")]
    public GameObject becomeStarsEffect;
    [Tooltip("龙！")]
    public GameObject dragonEft;
    [Tooltip("鱼雷爆炸")]
    public GameObject torpedoBoomEft;
    [Tooltip("炸死尸体")]
    public GameObject explosionBody;
    [Tooltip("火焰星星子弹燃烧")]
    public GameObject fireStarBulletCombustionEft;
    [Tooltip("出土层特效")]
    public GameObject dirtEft;
    [Tooltip("粉色法阵")]
    public GameObject pinkMagicCircle;
    [Tooltip("强化箭头")]
    public GameObject strengthenArrowhead;
    [Tooltip("水草缠绕")]
    public GameObject kelpTangle;
    [Tooltip("橄榄球子弹登场特效")]
    public GameObject footballBulletEft;
    [Tooltip("僵尸奖杯登场特效")]
    public GameObject zombieTrophyEft;
    [Tooltip("迷你小丑盒子登场特效")]
    public GameObject miniJokerBoxEft;
    [Tooltip("天炉特效")]
    public GameObject stoveEft;
    [Tooltip("湮滅之印特效")]
    public GameObject perishEft;
    [Tooltip("湮滅僵尸登场")]
    public GameObject perishZombieAppearEft;
    /// <summary>
    /// These three field names start with a capital letter, unlike the rest; code must use them
    /// exactly as written.
    /// </summary>
    [Tooltip("语文课本特效")]
    public GameObject ChineseTextbookEft;
    [Tooltip("数学课本特效")]
    public GameObject MathTextbookEft;
    [Tooltip("英语课本特效")]
    public GameObject EnglishTextbookEft;
    [Tooltip("冰锥特效")]
    public GameObject icicleEft;
    /// <summary>
    /// Utils.SplashScreen fetches this prefab and calls GetComponent for SplashScreenEft on the
    /// result, so the prefab must carry that component or the call that follows fails.
    /// </summary>
    [Tooltip("闪屏特效")]
    public GameObject splashScreenEft;

    [Header("符号特效")]
    [Tooltip("射手符号")]
    public GameObject sagittariusSign;
    [Tooltip("水瓶符号")]
    public GameObject aquariusSign;
    [Tooltip("双鱼符号")]
    public GameObject piscesSign;

    /// <summary>
    /// From here the fields are typed to the ParticleEft component, so the Inspector only accepts
    /// prefabs that carry it and callers get the component without a GetComponent call.
    /// </summary>
    [Header("粒子特效")]
    [Tooltip("黄色碎颗粒")]
    public ParticleEft yellowBulletBoomEft;
    [Tooltip("粉色碎颗粒")]
    public ParticleEft pinkBulletBoomEft;
    [Tooltip("蓝色碎颗粒")]
    public ParticleEft blueBulletBoomEft;
    [Tooltip("紫色碎颗粒")]
    public ParticleEft purpleBulletBoomEft;
    [Tooltip("绿色碎颗粒")]
    public ParticleEft greenBulletBoomEft;
    [Tooltip("棕色碎颗粒")]
    public ParticleEft brownBulletBoomEft;
    [Tooltip("红色碎颗粒")]
    public ParticleEft redBulletBoomEft;
    /// <summary>
    /// Space only adds a visual gap in the Inspector; it separates bullet hit particles from air
    /// mass particles and has no effect at run time.
    /// </summary>
    [Space]
    [Tooltip("白色气团")]
    public ParticleEft whiteAirEft;
    [Tooltip("白色雾气")]
    public ParticleEft whiteMistEft;
    [Tooltip("随机盒子气团")]
    public ParticleEft randomBoxAirMassEffect;
    [Tooltip("黄道盒子气团")]
    public ParticleEft zodiacAirMassEffect;
    [Tooltip("僵尸爆炸气团")]
    public ParticleEft zombieAirMassEffect;
    [Tooltip("小丑爆炸大气团")]
    public ParticleEft jokerBoxBoomBigEft;
    [Tooltip("小丑爆炸小气团")]
    public ParticleEft jokerBoxBoomSmallEft;
    [Tooltip("橙色气团")]
    public ParticleEft orangeAirMassEft;
    [Space]
    [Tooltip("土豆出土颗粒")]
    public ParticleEft potatoDirtEffect;
    [Tooltip("土豆爆炸颗粒")]
    public ParticleEft potatoFragmentEffect;
    [Tooltip("樱桃爆炸气团")]
    public ParticleEft cherryAirMassEffect;
    [Tooltip("蓝色星星炸开")]
    public ParticleEft blueFourStarEffect;
    [Tooltip("粉色爆炸气团")]
    public ParticleEft pinkAirMassEffect;
    [Tooltip("雪花粒子")]
    public ParticleEft snowflakeParticle;
    [Tooltip("治疗粒子")]
    public ParticleEft healingParticle;
    [Tooltip("僵尸治疗粒子")]
    public ParticleEft zombieHealingParticle;
    [Tooltip("睡眠粒子")]
    public ParticleEft sleepParticle;
    [Tooltip("植物碎屑")]
    public ParticleEft plantDebris;
    [Tooltip("寻星背包碎片")]
    public ParticleEft starLightBagFragment;
    [Tooltip("寻星报纸碎片")]
    public ParticleEft starNewspaperFragment;
    [Tooltip("僵尸下水粒子")]
    public ParticleEft zombieEnterWaterEft;
    [Tooltip("眩晕粒子")]
    public ParticleEft vertigoParticleEft;
    [Tooltip("月灵结晶炸开粒子")]
    public ParticleEft moonElfBulletBoomEft;
    [Tooltip("冰锥炸开粒子")]
    public ParticleEft icicleBoomEft;
    [Space]
    [Tooltip("冰车爆炸粒子集合")]
    public ParticleEftArray perishCarBoomEft;

    [Header("拖尾")]
    [Tooltip("羊角子弹拖尾")]
    public GameObject ramHornBulletTail;

    [Header("印记特效")]
    [Tooltip("湮滅印记")]
    public GameObject perishMark;

    /// <summary>
    /// Obstacle prefabs are kept here with the effects rather than in a separate asset, so code
    /// that spawns them reads this same configuration.
    /// </summary>
    [Header("障碍物")]
    [Tooltip("土里撑杆")]
    public GameObject poleInSoil;
    [Tooltip("星旅背包")]
    public GameObject starLightBag;
    [Tooltip("小学生书包")]
    public GameObject juniorSchoolbag;
    [Tooltip("搁浅海豚")]
    public GameObject strandedDolphin;
}
