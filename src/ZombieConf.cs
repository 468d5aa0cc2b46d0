/*
 * Holds, as a Unity ScriptableObject asset, references to zombie prefabs, ZombiePart entries for
 * pieces that fall off zombies, armor and tool prefabs, and two lists of Zombie entries. The asset
 * is made from the editor's Create menu, and its public fields are filled in the Inspector. The
 * class has no methods and no logic, so any field left unassigned stays null for whatever code
 * reads it.
 */
using System.Collections.Generic;
using UnityEngine;

//僵尸配置文件，创建配置文件右击选择Create->僵尸配置

[CreateAssetMenu(fileName = "僵尸配置", menuName = "僵尸配置")]
public class ZombieConf : ScriptableObject
{
    /// <summary>
    /// Each public field is serialized into the asset by name, so renaming a field drops its saved
    /// reference unless FormerlySerializedAs is added.
    /// </summary>
    [Header("僵尸")]
    [Tooltip("普通僵尸")]
    public GameObject basicZombie;
    [Tooltip("旗帜僵尸")]
    public GameObject flagZombie;
    [Tooltip("路障僵尸")]
    public GameObject coneheadZombie;
    [Tooltip("铁桶僵尸")]
    public GameObject bucketheadZombie;
    [Tooltip("铁栅门僵尸")]
    public GameObject screenDoorZombie;
    [Tooltip("撑杆跳僵尸")]
    public GameObject poleVaultingZombie;
    [Tooltip("寻星者僵尸")]
    public GameObject starSeekerZombie;
    [Tooltip("橄榄球僵尸")]
    public GameObject footballZombie;
    [Tooltip("蓝橄球僵尸")]
    public GameObject blueFootballZombie;
    [Tooltip("舞王僵尸")]
    public GameObject dancingZombie;
    [Tooltip("舞伴僵尸")]
    public GameObject backUpDancerZombie;
    [Tooltip("鸭子救生圈僵尸")]
    public GameObject duckyTubeZombie;
    [Tooltip("鸭子救生圈路障僵尸")]
    public GameObject duckyTubeConeheadZombie;
    [Tooltip("鸭子救生圈铁桶僵尸")]
    public GameObject duckyTubeBucketheadZombie;
    [Tooltip("潜水僵尸")]
    public GameObject snorkelZombie;
    [Tooltip("湮滅车僵尸")]
    public GameObject perishCarZombie;
    [Tooltip("湮滅僵尸")]
    public GameObject perishZombie;
    [Tooltip("小学生僵尸")]
    public GameObject juniorZombie;
    [Tooltip("海豚骑士僵尸")]
    public GameObject dolphinRiderZombie;
    [Tooltip("海豚僵尸")]
    public GameObject dolphinZombie;

    /// <summary>
    /// These slots are typed as ZombiePart rather than GameObject, so the Inspector accepts only
    /// values of that type here.
    /// </summary>
    [Header("僵尸部件")]
    [Tooltip("普通僵尸手")]
    public ZombiePart basicZombieHand;
    [Tooltip("普通僵尸头")]
    public ZombiePart basicZombieHead;
    [Tooltip("路障僵尸掉路障")]
    public ZombiePart fallConehead;
    [Tooltip("铁桶僵尸掉铁桶")]
    public ZombiePart fallBuckethead;
    [Tooltip("撑杆僵尸手")]
    public ZombiePart poleVaultingZombieHand;
    [Tooltip("撑杆僵尸头")]
    public ZombiePart poleVaultingZombieHead;
    [Tooltip("铁栅门僵尸掉铁栅门")]
    public ZombiePart fallScreenDoor;
    [Tooltip("寻星者僵尸掉手")]
    public ZombiePart starSeekerZombieHand;
    [Tooltip("寻星者僵尸掉头")]
    public ZombiePart starSeekerZombieHead;
    [Tooltip("寻星者僵尸掉报纸")]
    public ZombiePart fallNewspaper;
    [Tooltip("橄榄球僵尸掉手")]
    public ZombiePart footballZombieHand;
    [Tooltip("橄榄球僵尸掉头")]
    public ZombiePart footballZombieHead;
    [Tooltip("橄榄球僵尸掉头盔")]
    public ZombiePart fallFootballhead;
    [Tooltip("舞王僵尸掉手")]
    public ZombiePart dancingZombieHand;
    [Tooltip("舞王僵尸掉头")]
    public ZombiePart dancingZombieHead;
    [Tooltip("舞王僵尸掉帽子")]
    public ZombiePart fallDancinghead;
    [Tooltip("舞伴僵尸掉手")]
    public ZombiePart backUpDancerZombieHand;
    [Tooltip("舞伴僵尸掉头")]
    public ZombiePart backUpDancerZombieHead;
    [Tooltip("潜水僵尸掉头")]
    public ZombiePart snorkelZombieHead;
    [Tooltip("湮滅僵尸掉手")]
    public ZombiePart perishZombieHand;
    [Tooltip("湮滅僵尸掉头")]
    public ZombiePart perishZombieHead;
    [Tooltip("小学生僵尸掉手")]
    public ZombiePart juniorZombieHand;
    [Tooltip("小学生僵尸掉头")]
    public ZombiePart juniorZombieHead;
    [Tooltip("小学生僵尸掉课本")]
    public ZombiePart fallJuniorTextbook;
    [Tooltip("蓝橄球僵尸掉手")]
    public ZombiePart blueFootballZombieHand;
    [Tooltip("蓝橄球僵尸掉头盔")]
    public ZombiePart fallBlueFootballhead;
    [Tooltip("海豚骑士僵尸掉手")]
    public ZombiePart dolphinRiderZombieHand;
    [Tooltip("海豚骑士僵尸掉头")]
    public ZombiePart dolphinRiderZombieHead;
    /// <summary>
    /// Space only adds a visual gap in the Inspector. The water entries below are separate fields
    /// from their land counterparts above, so each land and water pair is assigned on its own.
    /// </summary>
    [Space]
    [Tooltip("水中普通僵尸头（不触发反弹）")]
    public ZombiePart waterBasicZombieHead;
    [Tooltip("水中路障僵尸路障（不触发反弹）")]
    public ZombiePart waterFallConehead;
    [Tooltip("水中铁桶僵尸铁桶（不触发反弹）")]
    public ZombiePart waterFallBuckethead;
    [Tooltip("水中潜水僵尸掉头（不触发反弹）")]
    public ZombiePart waterSnorkelthead;
    [Tooltip("水中海豚骑士僵尸掉头（不触发反弹）")]
    public ZombiePart waterDolphinRiderZombiehead;

    /// <summary>
    /// Worn-armor prefabs are separate fields from the matching dropped-piece ZombiePart slots
    /// above, so each pair is assigned independently.
    /// </summary>
    [Header("僵尸防具")]
    [Tooltip("路障")]
    public GameObject conehead;
    [Tooltip("铁桶")]
    public GameObject buckethead;
    [Tooltip("报纸")]
    public GameObject newspaper;
    [Tooltip("铁栅门")]
    public GameObject screenDoor;
    [Tooltip("橄榄球头盔")]
    public GameObject footballhead;
    [Tooltip("蓝橄球头盔")]
    public GameObject blueFootballhead;
    [Tooltip("舞王帽子")]
    public GameObject dancinghead;
    [Tooltip("小学生课本")]
    public GameObject juniorTextbook;

    /// <summary>
    /// Tool prefabs are plain GameObject slots, and nothing in this class links a tool to any
    /// zombie.
    /// </summary>
    [Header("僵尸工具")]
    [Tooltip("铁梯子")]
    public GameObject ironLadder;
    [Tooltip("小丑盒子")]
    public GameObject jokerBox;
    [Tooltip("矿工镐子")]
    public GameObject diggerTool;
    [Tooltip("跳弹")]
    public GameObject pogoTool;

    /// <summary>
    /// Both lists start out empty, so a newly created asset never holds a null list. Once the asset
    /// is saved, the serialized contents replace these initial values.
    /// </summary>
    [Header("僵尸列表")]
    [Tooltip("所有僵尸列表")]
    public List<Zombie> allZombieList = new List<Zombie>();
    /// <summary>
    /// This list is independent of allZombieList, and nothing here checks that its entries also
    /// appear there or that entries are not duplicated.
    /// </summary>
    [Tooltip("精良陆地僵尸列表")]
    public List<Zombie> strongerLandZombieList = new List<Zombie>();
}
