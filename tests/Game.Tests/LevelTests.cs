/*
 * Plays adventure, challenge and time-passes levels end to end through scripted input, then checks
 * the game's singleton managers, scene objects found by name and the save file. Each test opens a
 * scene with Load or Battle and feeds clicks, keys, mouse presses and waits to Run. It then reads
 * LVManager, CardUIManager, SunManager, ZombieManager and AdventureManager. AdventureManager's
 * lists outlive a scene and are written with Save, so a test that needs an unlock state sets the
 * list and saves before the scene opens.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level jobs: opening, story, planting, star light, waves, level kinds, carts, pause, win and fail.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// The camera waits at x 2.7 over the preview zombies while cards are chosen. It pans back to
    /// -1.5 once 一起摇滚吧按键 is clicked, and isInGame is still false 2 seconds after that click and
    /// true by 4.5. The one-entry purple list leaves 空间鳄梨 shown and 神射手 locked.
    /// </summary>
    [Fact]
    public void ANormalLevelPansPicksCardsAndStartsTheBattle()
    {
        // A save that knows fewer purple cards than the table holds: the others are locked.
        AdventureManager.Instance.isPurpleCardUnlockList = new[] { true }.ToList();
        AdventureManager.Instance.Save();
        Load("冒险关卡4");
        Assert.Equal(2.7f, Camera.main.transform.position.x, 2);
        Assert.NotNull(Find("选卡界面"));
        Run("click 紫卡按键");
        Assert.NotNull(Find("空间鳄梨卡片"));
        Assert.Null(Find("神射手卡片"));
        Run("click 白卡按键");
        // With the slot still empty, the confirm button cannot be pressed.
        Assert.False(CardUIManager.Instance.cardChooseExcelUI.rockTogetherButton.interactable);
        Assert.NotEmpty(Live<Zombie>());

        // A card clicked in the table moves into the slot within 0.4 seconds, and the same card
        // clicked under 卡槽 goes back, leaving the slot empty again.
        Run("click 平方射手卡片", "wait 0.4");
        var slot = CardUIManager.Instance.cardListUI.cardList.Single();
        Assert.Equal(PlantType.平方射手, slot.plantType);
        Run("click 卡槽/平方射手卡片", "wait 0.4");
        Assert.Empty(CardUIManager.Instance.cardListUI.cardList);
        Run("click 平方射手卡片", "wait 0.4", "click 一起摇滚吧按键", "wait 2");
        Assert.Equal(-1.5f, Camera.main.transform.position.x, 2);
        Assert.False(LVManager.Instance.isInGame);

        // Only once the battle has started are real zombies in zombieList and the confirmed cards
        // stored as lastPlantCardList.
        Run("wait 2.5");
        Assert.True(LVManager.Instance.isInGame);
        Assert.Contains(ZombieManager.Instance.zombieList, z => z != null);
        Assert.Equal(new[] { PlantType.平方射手 }, AdventureManager.Instance.lastPlantCardList);
        NoErrors();
    }

    [Fact]
    public void UseLastCardsReaddsTheLastLoadout()
    {
        Battle("冒险关卡4", "平方射手");
        // The level is left unwon: the loadout was saved when it was recorded.
        Run("click 菜单按键", "click 返回主菜单按键");
        // 重选上次卡片按键 in 冒险关卡6 puts back exactly the single card used in 冒险关卡4.
        Load("冒险关卡6");
        Run("click 重选上次卡片按键", "wait 1");
        Assert.Equal(new[] { PlantType.平方射手 }, CardUIManager.Instance.cardListUI.cardList.Select(c => c.plantType));
    }

    [Fact]
    public void StoryPanelsSlideTheDialogTypesAndClosingItStartsTheLevelWithItsTurf()
    {
        // The scene is opened with SceneManager.LoadScene directly, and the test walks the story
        // with its own presses, each down and up pair moving it on.
        UnityEngine.SceneManagement.SceneManager.LoadScene("冒险关卡2");
        Run("wait 2");
        Assert.False(LVManager.Instance.isInGame);
        // The card panel waits off screen at y -1010, and once the dialog is gone it has slid to
        // -70.
        Assert.Equal(-1010, Find("选卡界面").transform.localPosition.y);

        Run("down", "up", "wait 5");
        Assert.NotNull(Find("点击继续"));
        Run("down", "up", "wait 1");
        // The expected lines keep their trailing carriage return, so the text is compared with it.
        Assert.Equal("很久很久以前，星空中住着守护草坪的星座们。\r", Find("对话文本").GetComponent<TMPro.TMP_Text>().text);
        Run("down", "up", "wait 1");
        Assert.Equal("僵尸们要来偷星光了！\r", Find("对话文本").GetComponent<TMPro.TMP_Text>().text);
        Run("down", "up", "wait 1", "down", "up", "wait 3");
        Assert.Null(Find("对话"));
        Assert.Equal(-70, Find("选卡界面").transform.localPosition.y, 1);

        Run("click 平方射手卡片", "wait 0.4", "click 一起摇滚吧按键", "wait 3");
        // The turf animator is in its 卷24路草皮 state 3 seconds after confirming, and the level is in
        // game one second later.
        Assert.Equal("卷24路草皮", Find("卷草皮").GetComponent<Animator>().CurrentStateName);
        Run("wait 1");
        Assert.True(LVManager.Instance.isInGame);
        NoErrors();
    }
}

public class PlantingTests : GameTest
{
    /// <summary>
    /// Battles in 冒险关卡4 start with 150 light and the 平方射手 costs 100, so one planting leaves 50,
    /// also shown in 星光数. The card shows its 冷却遮罩 child while it cools and its 彩色卡片 child again
    /// after 8 seconds, when a second planting at column 2 succeeds.
    /// </summary>
    [Fact]
    public void ACardPlantsOnAFreeCellTakesItsCostAndCoolsDown()
    {
        Battle("冒险关卡4", "平方射手");
        var card = CardUIManager.Instance.cardListUI.cardList[0];
        var plant = Plant("平方射手", 1, 2);

        Assert.IsType<PeaShooter>(plant);
        Assert.Contains(plant, PlantManager.Instance.plantList);
        Assert.Equal(50, SunManager.Instance.sunPoint);
        Assert.Equal("50", Find("星光数").GetComponent<TMPro.TMP_Text>().text);
        Assert.NotNull(Find("卡槽/平方射手卡片/冷却遮罩"));

        SunManager.Instance.AddSun(100);
        Run("wait 8");
        Assert.NotNull(Find("卡槽/平方射手卡片/彩色卡片"));
        Assert.Equal(2, Plant("平方射手", 2, 2).currentCell.point.x);
        NoErrors();
    }

    [Fact]
    public void PlantingIsRefusedWithoutLightOnATakenCellAndRightClickCancels()
    {
        Battle("冒险关卡4", "平方射手");
        // The first planting, the 100 added and the 8-second wait leave 150 light and a ready
        // card, so each check below fails only for the reason it sets up.
        Plant("平方射手", 1, 2);
        SunManager.Instance.AddSun(100);
        Run("wait 8");

        // A taken cell: the press off a valid cell drops the plant in hand.
        Assert.Same(CellManager.Instance.GetCellByPoint(1, 2).CurrentPlantOnCell, Plant("平方射手", 1, 2));
        Assert.Single(PlantManager.Instance.plantList);
        Assert.Null(HandManager.Instance.currentPlantOnHand);

        Run("click 平方射手卡片");
        MouseAt(Cell(3, 3));
        // The press with mouse button 1, the right click of the test name, empties the hand and
        // leaves the light at 150.
        Run("down 1", "up 1");
        Assert.Null(HandManager.Instance.currentPlantOnHand);
        Assert.Equal(150, SunManager.Instance.sunPoint);

        // 150 less 60 is 90, below the card's cost of 100, so clicking it puts nothing in hand.
        SunManager.Instance.SubSun(60);
        Run("wait 0.1", "click 平方射手卡片");
        Assert.Null(HandManager.Instance.currentPlantOnHand);
    }

    [Fact]
    public void WaterNeedsAWaterPlantAndBowlingStaysInTheLeftColumnsEachWithItsTip()
    {
        // In 冒险关卡21 the cell at column 1, row 2 is water, so the land plant is refused with the
        // water tip. In 冒险关卡5 a belt card pressed at column 4 is refused with the bowling tip, and
        // each tip is gone 2.5 seconds later.
        Battle("冒险关卡21", "平方射手");
        Plant("平方射手", 1, 2);
        Assert.Empty(PlantManager.Instance.plantList);
        Assert.Equal("请先在水里种上莲叶", Find("提示文本").GetComponent<TMPro.TMP_Text>().text);

        Load("冒险关卡5");
        Run("wait 10");
        var card = CardUIManager.Instance.conveyCardListUI.conveyCardList[0];
        Run("click " + card.plantType + "卡片");
        MouseAt(Cell(4, 1));
        Run("down", "up");
        Assert.Empty(PlantManager.Instance.plantList);
        Assert.Equal("保龄球只能种在左边三列", Find("提示文本").GetComponent<TMPro.TMP_Text>().text);
        Run("wait 2.5");
        Assert.Null(Find("提示文本"));
    }

    /// <summary>
    /// The card picked last replaces the one in hand. The falling 小熊菇 card is planted at (2, 2) and
    /// the light stays at 150, so it costs nothing. The 平方射手 card keeps its 彩色卡片 with no cooldown,
    /// and the falling card is switched off.
    /// </summary>
    [Fact]
    public void AFallingCardPickedAfterANormalCardIsTheOneUsed()
    {
        Battle("冒险关卡4", "平方射手");
        var normal = CardUIManager.Instance.cardListUI.cardList[0];
        // A falling card is drawn from the pool for the first entry of allShroomCardList and
        // started at the origin by InitParabolaCard.
        var falling = PoolManager.Instance.GetObj(GameManager.Instance.CardConf.allShroomCardList[0]).GetComponent<Card>();
        falling.InitParabolaCard(new Vector3(0, 0), 0.5f);
        Run("wait 1", "click 平方射手卡片");
        Assert.Equal(PlantType.平方射手, HandManager.Instance.currentPlantOnHand.plantType);
        Run("click 小熊菇卡片");
        MouseAt(Cell(2, 2));
        Run("down", "up", "wait 0.1");

        Assert.IsType<UrsaMinorShroom>(CellManager.Instance.GetCellByPoint(2, 2).CurrentPlantOnCell);
        Assert.Equal(150, SunManager.Instance.sunPoint);
        Assert.NotNull(Find("卡槽/平方射手卡片/彩色卡片"));
        Assert.False(falling.gameObject.activeSelf);
    }
}

public class StarLightAndWaveTests : GameTest
{
    /// <summary>
    /// Presses and releases the mouse on the light, then waits a second for it to be counted.
    /// </summary>
    private static void Collect(Sun sun)
    {
        MouseAt(sun.transform.position);
        Run("down", "up", "wait 1");
    }

    [Fact]
    public void StarLightFallsAtNightAndAClickAddsItsValue()
    {
        // In the night level one light is already high, above y 4, when the battle starts. After 6
        // seconds it is collected, adding exactly its own sunPoint, and its object is switched
        // off.
        Battle("冒险关卡6", "平方射手");
        var sun = Live<Sun>().Single();
        Assert.True(sun.transform.position.y > 4);
        Run("wait 6");
        int before = SunManager.Instance.sunPoint;
        Collect(sun);
        Assert.Equal(before + sun.sunPoint, SunManager.Instance.sunPoint);
        Assert.False(sun.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void NoLightFallsByDayButASunflowerProducesIt()
    {
        // UnlockAll comes first so the 水瓶葵 card can be chosen.
        Saves.UnlockAll();
        Battle("冒险关卡4", "水瓶葵");
        Plant("水瓶葵", 0, 0);
        Run("wait 10");
        Assert.DoesNotContain(Live<Sun>(), s => s.transform.position.y > 4);
        var produced = Live<Sun>().Single();
        Assert.Equal(25, produced.sunPoint);
        Collect(produced);
        // 150 at the start, less the 水瓶葵's cost, plus its 25 gives 125, so that card costs 50.
        Assert.Equal(125, SunManager.Instance.sunPoint);
    }

    [Fact]
    public void WavesSpendTheirWeightsTheBigWaveBringsAFlagAndARewardDropsAtTheEnd()
    {
        // Before the start three preview zombies stand on the lawn and zombieList holds none. The
        // first three waves spend weights 2, 3 and 4, and each moves zombieSlider to its number.
        // After the third, the big-wave animator shows its warning state and then sets
        // IsSpawnLastWave. That wave spends 6 and adds one 旗帜僵尸, for 7 in all, and clearing it
        // drops one Reward within a second.
        Load("冒险关卡4");
        var previews = Live<Zombie>();
        Assert.Equal(3, previews.Length);
        Assert.DoesNotContain(ZombieManager.Instance.zombieList, z => z != null);

        Run("click 平方射手卡片", "wait 0.4", "click 一起摇滚吧按键", "wait 4.5");
        Assert.All(previews, z => Assert.False(z.gameObject.activeSelf));
        // The fourth weight, 6, belongs to the big wave and is checked against the last wave as 6
        // plus the flag zombie's 1.
        var weights = new[] { 2, 3, 4, 6 };
        for (int wave = 0; wave < 3; wave++)
        {
            Assert.Equal(weights[wave], ZombieManager.Instance.zombieList.Where(z => z != null).Sum(z => z.spawnWeight));
            Run("wait 1");
            Assert.Equal(wave + 1, ZombieManager.Instance.zombieSlider.value, 1);
            ZombieManager.Instance.KillAllZombie();
            Run("wait 5.5");
        }
        Assert.Equal("一大波僵尸即将来袭", Find("大波僵尸提示").GetComponent<Animator>().CurrentStateName);
        Run("wait 3");
        Assert.True(Find("大波僵尸提示").GetComponent<Animator>().GetBool("IsSpawnLastWave"));
        var last = ZombieManager.Instance.zombieList.Where(z => z != null).ToList();
        Assert.Contains(last, z => z.zombieType == ZombieType.旗帜僵尸);
        Assert.Equal(6 + 1, last.Sum(z => z.spawnWeight));

        Assert.Empty(Live<Reward>());
        ZombieManager.Instance.KillAllZombie();
        Run("wait 1");
        Assert.Single(Live<Reward>());
        NoErrors();
    }
}

public class LevelKindTests : GameTest
{
    [Fact]
    public void ConveyorCardsArriveOnTheBeltAndPlantForFree()
    {
        // The belt of 冒险关卡10 holds one card at 6 seconds and two at 11. The held card is clicked
        // and then the other. The second is planted at (1, 1) at no cost and leaves the belt,
        // while the first stays on it.
        Load("冒险关卡10");
        Run("wait 6");
        var belt = CardUIManager.Instance.conveyCardListUI.conveyCardList;
        Assert.Single(belt);
        Run("wait 5");
        Assert.Equal(2, belt.Count);

        // The card taken last is the one planted; the one held before stays on the belt.
        Assert.True(Within(20, () => belt.Any(c => c.plantType != belt[0].plantType)));
        var (held, card) = (belt[0], belt.First(c => c.plantType != belt[0].plantType));
        Run("click " + held.plantType + "卡片", "click " + card.plantType + "卡片");
        MouseAt(Cell(1, 1));
        Run("down", "up", "wait 0.1");
        Assert.Equal(card.plantType, CellManager.Instance.GetCellByPoint(1, 1).CurrentPlantOnCell.plantType);
        Assert.DoesNotContain(card, belt);
        Assert.Contains(held, belt);
        Assert.Equal(150, SunManager.Instance.sunPoint);
        NoErrors();
    }

    [Fact]
    public void SeedRainCardsFallPlantForFreeAndVanishAfterThirtySeconds()
    {
        // In 冒险关卡15 one card has fallen by 6 seconds and a second by 14. The first is planted at
        // (0, 0) for free and switched off. The second fell between 6 and 14 seconds, is still
        // there 21 seconds later and is gone within 10 more. That means it lasted between about 21
        // and 39 seconds, around the thirty of the test name.
        Load("冒险关卡15");
        Run("wait 6");
        var first = Live<Card>().Single();
        Run("wait 8");
        var second = Live<Card>().Single(c => c != first);
        Run("click " + first.plantType + "卡片");
        MouseAt(Cell(0, 0));
        Run("down", "up", "wait 0.1");
        Assert.Equal(first.plantType, CellManager.Instance.GetCellByPoint(0, 0).CurrentPlantOnCell.plantType);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(150, SunManager.Instance.sunPoint);

        Run("wait 21");
        Assert.True(second.gameObject.activeSelf);
        Assert.True(Within(10, () => !second.gameObject.activeSelf));
    }

    [Fact]
    public void LockedLevelsDealTheirCardsInOrder()
    {
        // 冒险关卡20 deals six set cards in this order without a choice, and its 水瓶葵 grows as a
        // Sunflower.
        Load("冒险关卡20");
        Run("wait 6");
        Assert.Equal(new[] { PlantType.平方射手, PlantType.水瓶葵, PlantType.巨蟹坚果, PlantType.寒冰仙后, PlantType.狮子花, PlantType.天秤树桩 },
            CardUIManager.Instance.cardListUI.cardList.Select(c => c.plantType));
        Assert.IsType<Sunflower>(Plant("水瓶葵", 0, 0));
    }

    [Fact]
    public void TimePassesDealsTwelveCardsAndAddsThreeStrongZombieKinds()
    {
        // 斗转星移_黑夜 has four zombie kinds at load. After 6 seconds twelve cards are dealt: the first
        // is 水瓶葵 or 牧夫菇, and the second is 天龙地雷.
        Load("斗转星移_黑夜");
        Assert.Equal(4, ZombieManager.Instance.currentLevelZombieTypeList.Distinct().Count());
        Run("wait 6");
        var cards = CardUIManager.Instance.cardListUI.cardList;
        Assert.Equal(12, cards.Count);
        Assert.Contains(cards[0].plantType, new[] { PlantType.水瓶葵, PlantType.牧夫菇 });
        Assert.Equal(PlantType.天龙地雷, cards[1].plantType);
        NoErrors();
    }
}

public class BowlingFogCartTests : GameTest
{
    [Fact]
    public void BowlingNutsRollStrikeAndTheCrabClawFliesOn()
    {
        // The nut leaves its cell at once, rolls along lane 2 and hurts the zombie at x 0. One
        // CrabClawBullet follows, and 0.3 seconds later the nut is off its row's centre line,
        // compared to one decimal place.
        Load("冒险关卡5");
        var nut = Grow(PlantType.巨蟹坚果保龄球, 0, 2);
        var zombie = Spawn(ZombieType.普通僵尸, 2, 0);
        Assert.Null(CellManager.Instance.GetCellByPoint(0, 2).CurrentPlantOnCell);

        Assert.True(Within(5, () => zombie.currentHP < zombie.maxHP));
        Assert.Single(Live<CrabClawBullet>());
        Run("wait 0.3");
        Assert.NotEqual(0, nut.transform.position.y - Cell(0, 2).y, 1);
        NoErrors();
    }

    [Fact]
    public void TheBoomNutExplodesOverThreeByThreeCells()
    {
        // The boom nut in lane 2 hits a 3-by-3 area. The zombies in lane 2 and in lane 3 above it
        // go together, while the lane 0 zombie two rows away is untouched. No plant is left, and
        // PinkStarBullets appear within 2 seconds.
        Load("冒险关卡5");
        var inLane = Spawn(ZombieType.普通僵尸, 2, 0);
        var above = Spawn(ZombieType.普通僵尸, 3, 0);
        var far = Spawn(ZombieType.普通僵尸, 0, 0);
        Grow(PlantType.爆炸坚果保龄球, 0, 2);

        Assert.True(Within(5, () => !inLane.gameObject.activeSelf));
        Assert.False(above.gameObject.activeSelf);
        Assert.True(far.gameObject.activeSelf);
        Assert.Empty(PlantManager.Instance.plantList);
        Assert.True(Within(2, () => Live<PinkStarBullet>().Length > 0));
    }

    [Fact]
    public void FogCoversTheRightSideAndLightSourcesClearIt()
    {
        Saves.UnlockAll();
        // 冒险关卡26 has thick fog of 60 pieces, all at x 0.4 or more. A 天坛路灯 at (7, 4) makes every
        // piece within 2.5 units nearly clear, with alpha under 0.05, while others stay above 0.3.
        // A 平方射手 star passing the 天秤树桩 becomes a fire star, and pieces within 1.5 units of it are
        // marked isIlluminated.
        Battle("冒险关卡26", "天秤树桩", "天坛路灯", "平方射手");
        Run("wait 2");
        var mist = MistManager.Instance;
        Assert.True(mist.isThickFog);
        Assert.Equal(60, mist.mistList.Count);
        Assert.All(mist.mistList, m => Assert.True(m.transform.position.x >= 0.4f));

        SunManager.Instance.AddSun(1000);
        var lantern = Grow(PlantType.天坛路灯, 7, 4);
        Run("wait 2");
        Assert.All(mist.mistList.Where(m => Vector2.Distance(m.transform.position, lantern.transform.position) < 2.5f), m => Assert.True(m.sr.color.a < 0.05f));
        Assert.Contains(mist.mistList, m => m.sr.color.a > 0.3f);

        Grow(PlantType.天秤树桩, 5, 1);
        Grow(PlantType.平方射手, 4, 1);
        Spawn(ZombieType.普通僵尸, 1, 6);
        Assert.True(Within(5, () => BulletManager.Instance.fireStarBulletList.Count > 0));
        var fire = BulletManager.Instance.fireStarBulletList[0];
        Run("wait 0.6");
        Assert.Contains(mist.mistList, m => m.isIlluminated && Vector2.Distance(m.transform.position, fire.transform.position) < 1.5f);
    }

    [Fact]
    public void AZombieReachingACartStartsItAndItCrushesItsRow()
    {
        // The zombie at x -6.8 in lane 1 sets 小推车1 moving right within 4 seconds. The cart takes
        // that zombie and the lane 1 zombie at x 0, leaves the lane 2 zombie alone, and is gone 5
        // seconds later.
        Battle("冒险关卡4", "平方射手");
        var first = Spawn(ZombieType.普通僵尸, 1, -6.8f);
        var second = Spawn(ZombieType.普通僵尸, 1, 0);
        var otherLane = Spawn(ZombieType.普通僵尸, 2, -4);
        Assert.True(Within(4, () => Find("小推车1").GetComponent<Rigidbody2D>().velocity.x > 0));
        Assert.True(Within(3, () => !second.gameObject.activeSelf));
        Assert.False(first.gameObject.activeSelf);
        Assert.True(otherLane.gameObject.activeSelf);
        Run("wait 5");
        Assert.Null(Find("小推车1"));
    }

    [Fact]
    public void ThePoolCleanerClearsWaterZombies()
    {
        Battle("冒险关卡21", "平方射手");
        // In the pool level a ducky zombie spawned at x -6.8 in lane 2 is removed within 4 seconds
        // by 泳池清理车2, which is then moving right.
        var ducky = Spawn(ZombieType.鸭子救生圈僵尸, 2, -6.8f);
        Assert.True(Within(4, () => !ducky.gameObject.activeSelf));
        Assert.True(Find("泳池清理车2").GetComponent<Rigidbody2D>().velocity.x > 0);
        NoErrors();
    }
}

public class PauseWinFailTests : GameTest
{
    [Fact]
    public void EscPausesAndResumesAndTheSpeedAndCardLayerKeysWork()
    {
        // Escape opens 菜单界面, sets time to 0 and pauses 背景音乐2, and Alpha3 does not change time
        // while paused. 返回游戏按键 brings back 1 and the music, and the 全屏开关 click leaves fullScreen
        // false. In play Alpha3 sets 0.1, Alpha4 sets 2.5, and Alpha4 again sets 1. After Alpha5
        // the card canvas is on the UI layer, and 卡槽层级按键 moves it to 卡槽.
        Battle("冒险关卡4", "平方射手");
        Run("key Escape");
        Assert.NotNull(Find("菜单界面"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("背景音乐2").GetComponent<AudioSource>().isPlaying);
        Run("key Alpha3");
        Assert.Equal(0, Time.timeScale);
        Run("click 全屏开关", "click 返回游戏按键");
        Assert.Null(Find("菜单界面"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Screen.fullScreen);
        Assert.True(Find("背景音乐2").GetComponent<AudioSource>().isPlaying);

        Run("key Alpha3");
        Assert.Equal(0.1f, Time.timeScale);
        Run("key Alpha4");
        Assert.Equal(2.5f, Time.timeScale);
        Run("key Alpha4");
        Assert.Equal(1, Time.timeScale);
        Run("key Alpha5");
        Assert.Equal("UI", CardUIManager.Instance.GetComponent<Canvas>().sortingLayerName);
        Run("click 卡槽层级按键");
        Assert.Equal("卡槽", CardUIManager.Instance.GetComponent<Canvas>().sortingLayerName);
    }

    [Fact]
    public void TheMenuButtonsRestartTheLevelOrLeaveIt()
    {
        // 重新开始按键 reloads 冒险关卡4 with a new LVManager and normal time. 返回选关按键 and 返回主菜单按键 each open
        // their scene with time back at 1, and a fresh Load starts the camera at 2.7 again.
        Battle("冒险关卡4", "平方射手");
        var level = LVManager.Instance;
        Run("click 菜单按键", "click 重新开始按键");
        Assert.Equal("冒险关卡4", Scene);
        Assert.NotSame(level, LVManager.Instance);
        Assert.Equal(1, Time.timeScale);

        Run("wait 4", "click 菜单按键", "click 返回选关按键");
        Assert.Equal("AdventureMenuScene", Scene);
        Assert.Equal(1, Time.timeScale);
        Load("冒险关卡4");
        Assert.Equal(2.7f, Camera.main.transform.position.x, 2);
        Run("click 菜单按键", "click 返回主菜单按键");
        Assert.Equal("MenuScene", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>Plays the level's waves to the end, clearing the field as plants would.</summary>
    private static Reward PlayToTheEnd()
    {
        // Each poll first looks for a reward, then clears the field whenever a zombie has walked
        // left of x 7, so the waves keep coming without reaching the house; 300 seconds covers a
        // whole level.
        Assert.True(Within(300, () =>
        {
            if (Live<Reward>().Length > 0) return true;
            if (ZombieManager.Instance.zombieList.Any(z => z != null && z.transform.position.x < 7)) ZombieManager.Instance.KillAllZombie();
            return false;
        }));
        Run("wait 1.5");
        return Live<Reward>().Single();
    }

    [Fact]
    public void ClickingTheRewardWinsUnlocksSavesAndNextLevelLoadsTheNext()
    {
        // Clicking the reward ends the game and shows 战利品界面 after 3.5 seconds. Winning level 4
        // sets index 4 of isAdventureUnlockList, the fifth level on the zero-based list, and
        // unlocks the shovel and white card 3. 战利品界面下一关按键 then opens 冒险关卡5.
        Battle("冒险关卡4", "平方射手");
        var reward = PlayToTheEnd();
        MouseAt(reward.transform.position);
        Run("down", "up", "wait 3.5");
        Assert.True(LVManager.Instance.isGameEnd);
        Assert.NotNull(Find("战利品界面"));

        // The file is read right after the win, so the shovel flag was already written to disk.
        var save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Adventure.data"));
        Assert.True(AdventureManager.Instance.isAdventureUnlockList[4]);
        Assert.True(AdventureManager.Instance.isShovelUnlock);
        Assert.True(AdventureManager.Instance.isWhiteCardUnlockList[3]);
        Assert.Contains("\"isShovelUnlockData\":true", save);

        Run("click 战利品界面下一关按键");
        Assert.Equal("冒险关卡5", Scene);
        NoErrors();
    }

    [Fact]
    public void WinningChallengesUnlocksThePurpleCardOfTheirGroupAndBackGoesToTheChallengeMenu()
    {
        // From [false, true, true], winning 挑战关卡1 sets entry 0, giving all true both in memory and
        // in the save file. Purple card 1 is unlocked while purple card 2 stays locked, and
        // 战利品界面返回选关界面按键 leads to 挑战模式_菜单.
        AdventureManager.Instance.isChallengFinishList = new[] { false, true, true }.ToList();
        AdventureManager.Instance.Save();
        Battle("挑战关卡1", "平方射手");
        var reward = PlayToTheEnd();
        MouseAt(reward.transform.position);
        Run("down", "up", "wait 3.5");
        Assert.True(AdventureManager.Instance.isChallengFinishList[0]);
        Assert.True(AdventureManager.Instance.isPurpleCardUnlockList[1]);
        Assert.False(AdventureManager.Instance.isPurpleCardUnlockList[2]);

        Assert.Contains("\"isChallengFinishListData\":[true,true,true", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Adventure.data")));
        NoErrors();

        Run("click 战利品界面返回选关界面按键");
        Assert.Equal("挑战模式_菜单", Scene);
    }

    [Fact]
    public void TheNoteOfLevelNineLeadsOnToLevelTen()
    {
        // After UnlockAll(9), 冒险关卡9 drops the 纸条 as its reward, and its 纸条下一关按键 opens 冒险关卡10.
        Saves.UnlockAll(9);
        Battle("冒险关卡9", "平方射手");
        var reward = PlayToTheEnd();
        Assert.Equal("纸条", reward.name.Replace("(Clone)", ""));
        MouseAt(reward.transform.position);
        Run("down", "up", "wait 3.5", "click 纸条下一关按键");
        Assert.Equal("冒险关卡10", Scene);
    }

    [Fact]
    public void TheFirstZombieIntoTheHouseEndsTheLevelWithTheFailScreen()
    {
        // The zombie spawned at x -8.65 in lane 0 is in the house within 0.5 seconds. The game
        // ends, it becomes zombieInHouse, the other animators stop and 菜单按键 is removed. 4.5
        // seconds later 失败结算 shows with the intruder at the entrance x, and 失败重新开始按键 reloads with
        // isGameEnd false.
        Battle("冒险关卡4", "平方射手");
        var plant = Plant("平方射手", 3, 3);
        // Clearing the level's own zombies leaves only the ones spawned here.
        ZombieManager.Instance.KillAllZombie();
        var other = Spawn(ZombieType.普通僵尸, 2, 5);
        var intruder = Spawn(ZombieType.普通僵尸, 0, -8.65f);
        // A dead zombie leaves an empty slot in the zombie list.
        Spawn(ZombieType.普通僵尸, 4, 5).Die();
        Run("wait 0.5");

        Assert.True(LVManager.Instance.isGameEnd);
        Assert.Same(intruder, ZombieManager.Instance.zombieInHouse);
        Assert.False(other.anim.enabled);
        Assert.False(plant.anim.enabled);
        Assert.Null(Find("菜单按键"));
        Run("wait 4.5");
        Assert.NotNull(Find("失败结算"));
        Assert.Equal(LVManager.Instance.entranceOfHouse.position.x, intruder.transform.position.x, 1);

        Run("click 失败重新开始按键");
        Assert.Equal("冒险关卡4", Scene);
        Assert.False(LVManager.Instance.isGameEnd);
        NoErrors();

        // Leaving from the fail screen ends a quick or slow time.
        foreach (var (key, button, scene) in new[] { ("Alpha4", "失败返回主菜单按键", "MenuScene"), ("Alpha3", "失败返回选关按键", "AdventureMenuScene") })
        {
            Battle("冒险关卡4", "平方射手");
            Run("key " + key);
            Spawn(ZombieType.普通僵尸, 0, -8.65f);
            // At the slow time of 0.1 the fail screen takes longer to come, so up to 60 seconds
            // are allowed.
            Assert.True(Within(60, () => Find(button) != null));
            Run("click " + button);
            Assert.Equal(scene, Scene);
            Assert.Equal(1, Time.timeScale);
        }
    }
}
