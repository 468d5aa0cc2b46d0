/*
 * Checks each reward plant by planting it from its card in a live battle. Battle opens a level
 * with the named cards, Spawn places a zombie of a type in a row at an x position taken from
 * Cell(column, row), and Within(seconds, condition) runs frames until the condition holds or time
 * runs out. 270 is the health of an unhurt zombie in these tests, so a zombie still at 270 shows
 * where an effect stopped. Each test ends with NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The plants whose cards the level rewards hand out, each planted from its card.</summary>
public class RewardPlantTests : GameTest
{
    /// <summary>
    /// xUnit creates a new instance for every test, so all saves are unlocked before each one and
    /// every reward card can be chosen.
    /// </summary>
    public RewardPlantTests() => Saves.UnlockAll();

    /// <summary>
    /// Read after a refused planting to check which message the level tip shows.
    /// </summary>
    private static string TipText => LevelTipManager.Instance.tipText.text;

    [Fact]
    public void TheCherryRemovesTheZombiesAroundItAndNoneBeyond()
    {
        Battle("冒险关卡4", "双子樱桃");
        // With the cherry at (5, 2), the zombies at (6, 2) and (4, 1) are one column away and one
        // diagonal step away. The ones at (8, 2) and (5, 4) are three columns and two rows away,
        // so the blast reaches exactly one cell in every direction.
        var around = new[] { Spawn(ZombieType.普通僵尸, 2, Cell(6, 2).x), Spawn(ZombieType.铁桶僵尸, 1, Cell(4, 1).x) };
        var beyond = new[] { Spawn(ZombieType.普通僵尸, 2, Cell(8, 2).x), Spawn(ZombieType.普通僵尸, 4, Cell(5, 4).x) };
        Assert.IsType<GeminiCherry>(Plant("双子樱桃", 5, 2));

        Assert.True(Within(2, () => around.All(z => !z.gameObject.activeSelf)));
        Assert.All(beyond, z => Assert.Equal(270, z.currentHP));
        // The cherry is used up by its blast.
        Assert.DoesNotContain(PlantManager.Instance.plantList, p => p is GeminiCherry);
        NoErrors();
    }

    [Fact]
    public void TheChiliClearsItsRowAndLeavesAFireLane()
    {
        Battle("冒险关卡4", "天炉辣椒");
        // Zombies at columns 1 and 8 of row 2 both go, so the whole row is cleared whatever the
        // distance, while row 3 is untouched.
        var row = new[] { Spawn(ZombieType.普通僵尸, 2, Cell(1, 2).x), Spawn(ZombieType.路障僵尸, 2, Cell(8, 2).x) };
        var other = Spawn(ZombieType.普通僵尸, 3, Cell(4, 3).x);
        Plant("天炉辣椒", 4, 2);

        Assert.True(Within(2, () => row.All(z => !z.gameObject.activeSelf)));
        Assert.Equal(270, other.currentHP);
        // The chili leaves exactly one fire lane on its row. A zombie spawned into row 2 after the
        // blast is hurt within a second, and the lane is gone after ten more seconds.
        var stove = Live<StoveEft>().Single();
        Assert.Equal(2, stove.lineNum);
        var walker = Spawn(ZombieType.普通僵尸, 2, Cell(6, 2).x);
        Assert.True(Within(1, () => walker.currentHP < 270));
        Run("wait 10");
        Assert.Empty(Live<StoveEft>());
        NoErrors();
    }

    [Fact]
    public void TheSquashCrushesAZombieNearItInItsRow()
    {
        Battle("冒险关卡4", "金牛窝瓜");
        // The squash sits at column 3. The zombie one column ahead is crushed, and the one at
        // column 8 keeps full health.
        var near = Spawn(ZombieType.铁桶僵尸, 2, Cell(4, 2).x);
        var far = Spawn(ZombieType.普通僵尸, 2, Cell(8, 2).x);
        var squash = Plant("金牛窝瓜", 3, 2);

        Assert.True(Within(2, () => !near.gameObject.activeSelf));
        Assert.Equal(270, far.currentHP);
        Assert.DoesNotContain(squash, PlantManager.Instance.plantList);
        NoErrors();
    }

    [Fact]
    public void AZombieThatEatsTheScorpioIsCharmedTurnsRoundAndFightsTheOthers()
    {
        Battle("冒险关卡4", "魔法天蝎");
        Plant("魔法天蝎", 2, 2);
        // Spawned half a cell right of the scorpio so it reaches the plant and eats it within the
        // six-second window.
        var eater = Spawn(ZombieType.普通僵尸, 2, Cell(2, 2).x + 0.5f);
        var other = Spawn(ZombieType.普通僵尸, 2, Cell(8, 2).x);

        Assert.True(Within(6, () => eater.isBeCharm));
        Assert.Contains(eater, ZombieManager.Instance.charmZombieList);
        Assert.DoesNotContain(eater, ZombieManager.Instance.zombieList);
        float x = eater.transform.position.x;
        Run("wait 2");
        // A larger x means the charmed zombie now walks right, the opposite way to other zombies.
        Assert.True(eater.transform.position.x > x);
        // Its pink bullets take 60 at most; the rest comes from the charmed zombie's bites.
        Assert.True(Within(40, () => !other.gameObject.activeSelf || other.isDying));
        NoErrors();
    }

    [Fact]
    public void TheLilyPadCarriesALandPlantInThePool()
    {
        Battle("冒险关卡21", "双鱼莲叶", "平方射手");
        // In this level row 2 is water and row 0 is land. A land plant is refused on water without
        // a pad, and a pad is refused on land, each with its own tip.
        Assert.Null(Plant("平方射手", 1, 2));
        Assert.Equal("请先在水里种上莲叶", TipText);
        Assert.Null(Plant("双鱼莲叶", 1, 0));
        Assert.Equal("这株植物只能种在水里", TipText);

        Plant("双鱼莲叶", 1, 2);
        var cell = CellManager.Instance.GetCellByPoint(1, 2);
        // The pad fills the cell's vehicle slot, which leaves the plant slot free for the shooter
        // planted on top.
        Assert.IsType<PiscesLilyPad>(cell.CurrentVehicleOnCell);
        var pea = Plant("平方射手", 1, 2);
        Assert.IsType<PeaShooter>(pea);
        var zombie = Spawn(ZombieType.鸭子救生圈僵尸, 2, Cell(6, 2).x);
        Assert.True(Within(10, () => zombie.currentHP < 270));
        NoErrors();
    }

    [Fact]
    public void TheCoffeeBeanWakesTheSleepingMushroomItIsPlantedOn()
    {
        Battle("冒险关卡4", "小熊菇", "北冕咖啡");
        var shroom = Plant("小熊菇", 2, 2);
        // The mushroom starts asleep in this level. The coffee bean planted on the same cell wakes
        // it within two seconds and then leaves the plant list, and the woken mushroom goes on to
        // hurt a zombie.
        Assert.True(shroom.isSleep);
        Plant("北冕咖啡", 2, 2);

        Assert.True(Within(2, () => !shroom.isSleep));
        Assert.DoesNotContain(PlantManager.Instance.plantList, p => p is CoronaBorealisCoffeeBean);
        var zombie = Spawn(ZombieType.普通僵尸, 2, Cell(4, 2).x);
        Assert.True(Within(5, () => zombie.currentHP < 270));
        NoErrors();
    }

    [Fact]
    public void TheUrsaMajorsBubblesPierceEveryZombieInItsRange()
    {
        Battle("冒险关卡6", "大熊菇");
        Plant("大熊菇", 1, 2);
        var first = Spawn(ZombieType.普通僵尸, 2, Cell(4, 2).x);
        var second = Spawn(ZombieType.普通僵尸, 2, Cell(5, 2).x);
        var far = Spawn(ZombieType.普通僵尸, 2, Cell(8, 2).x);

        // Zombies at columns 4 and 5 must both be hurt, so bubbles pass through the first target.
        // The zombie at column 8 stays at 270, so the range ends before it.
        Assert.True(Within(3, () => first.currentHP < 270 && second.currentHP < 270));
        Assert.Equal(270, far.currentHP);
        NoErrors();
    }

    [Fact]
    public void TheVirgoShroomFreezesEveryZombieAndIsGone()
    {
        Battle("冒险关卡6", "处女菇");
        // Zombies in rows 0 and 4, far from the shroom at (1, 1), are frozen too, so the freeze
        // covers the whole board.
        var zombies = new[] { Spawn(ZombieType.普通僵尸, 0, Cell(6, 0).x), Spawn(ZombieType.路障僵尸, 4, Cell(3, 4).x) };
        var virgo = Plant("处女菇", 1, 1);

        Assert.True(Within(2, () => zombies.All(z => z.abnormalState == AbnormalState.冻结状态)));
        Assert.DoesNotContain(virgo, PlantManager.Instance.plantList);
        float x = zombies[0].transform.position.x;
        Run("wait 2");
        // A frozen zombie keeps exactly the same x over two seconds.
        Assert.Equal(x, zombies[0].transform.position.x);
        NoErrors();
    }

    [Fact]
    public void TheSplitSerpensShootsAheadAndBehind()
    {
        Battle("冒险关卡4", "双向巨蛇");
        Plant("双向巨蛇", 4, 2);
        var behind = Spawn(ZombieType.普通僵尸, 2, Cell(2, 2).x);

        // The zombie is to the plant's left, so hitting it needs leftward shots. The next line
        // checks for a rightward star bullet as well.
        Assert.True(Within(3, () => behind.currentHP < 270));
        Assert.Contains(Live<BasicStarBullet>(), b => b.bulletSpeed.x > 0);
        NoErrors();
    }

    [Fact]
    public void TheWarshipPiscesSignsOnWaterAndFiresTorpedoes()
    {
        // The purple card of challenges 7 to 9 shows in its own table.
        Load("挑战关卡7");
        // Opens the purple card table, picks the card, starts the battle and waits for the battle
        // to begin.
        Run("click 紫卡按键", "click 舰莲双鱼卡片", "wait 0.4", "click 一起摇滚吧按键", "wait 4.5");
        // Sun is set high so the card's cost cannot be why a planting is refused.
        SunManager.Instance.sunPoint = 300;
        Run("wait 0.1");
        // Row 1 is refused and row 3, where the ducky zombie swims below, is accepted. Exactly one
        // sign is placed.
        Assert.Null(Plant("舰莲双鱼", 1, 1));
        Assert.IsType<WarshipPisces>(Plant("舰莲双鱼", 1, 3));
        Assert.Single(Live<PiscesSign>());

        var zombie = Spawn(ZombieType.鸭子救生圈僵尸, 3, Cell(6, 3).x);
        Assert.True(Within(5, () => zombie.currentHP < 270));
        Assert.NotEmpty(Live<TorpedoBoomEft>());
        NoErrors();
    }
}
