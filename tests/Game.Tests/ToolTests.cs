/*
 * Checks the shovel, glove and star conversion machine, which stay hidden until their
 * AdventureManager flags are set. Tests pick a tool by its button or number key, then place the
 * cursor with MouseAt and click with down/up. UnlockTools must run before Battle so the battle
 * scene reads the unlocked flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Shovel, glove and star conversion machine, unlocked at levels 4, 14 and 24.</summary>
public class ToolTests : GameTest
{
    private static void UnlockTools()
    {
        // Save is needed because Battle loads a new scene, and the new manager reads its progress
        // from the save file.
        AdventureManager.Instance.isShovelUnlock = AdventureManager.Instance.isGloveUnlock = AdventureManager.Instance.isProp3Unlock = true;
        AdventureManager.Instance.Save();
    }

    [Fact]
    public void LockedToolsStayHiddenAndDoNotRespond()
    {
        Battle("冒险关卡4", "平方射手");
        Assert.Null(Find("铲子UI"));
        Assert.Null(Find("手套UI"));
        Assert.Null(Find("道具3"));
        // Alpha1, Alpha2 and Alpha6 are the keys that pick the shovel, glove and machine in the
        // tests below. While the tools are locked, they create nothing.
        Run("key Alpha1", "key Alpha2", "key Alpha6");
        Assert.Empty(Live<Shovel>());
        Assert.Empty(Live<Glove>());
        Assert.Empty(Live<StarConversionMachineInHand>());
    }

    [Fact]
    public void TheShovelMarksTheNearestPlantAndRemovesIt()
    {
        UnlockTools();
        Battle("冒险关卡4", "平方射手");
        var plant = Plant("平方射手", 2, 2);
        Run("click 铲子UI");
        Assert.True(CardUIManager.Instance.shovelUI.IsShovelInHand);
        // A down/up with argument 1 puts the shovel back without using it.
        Run("down 1", "up 1");
        Assert.False(CardUIManager.Instance.shovelUI.IsShovelInHand);

        Run("key Alpha1");
        // The cursor is off the cell's centre by (0.3, 0.2), yet the shovel still marks the plant
        // on that cell.
        MouseAt(Cell(2, 2) + new Vector2(0.3f, 0.2f));
        Run("wait 0.1");
        Assert.Same(plant, Live<Shovel>().Single().targetPlant);
        Run("down", "up");
        Assert.DoesNotContain(plant, PlantManager.Instance.plantList);
        Assert.Null(CellManager.Instance.GetCellByPoint(2, 2).CurrentPlantOnCell);
        Assert.False(CardUIManager.Instance.shovelUI.IsShovelInHand);
        NoErrors();
    }

    [Fact]
    public void TheGloveMovesAPlantAndCoolsDown()
    {
        UnlockTools();
        Battle("冒险关卡4", "平方射手");
        var plant = Plant("平方射手", 1, 1);
        Run("key Alpha2");
        MouseAt(Cell(1, 1));
        // The first click picks the plant up and the second, over (4, 1), sets it down. The same
        // plant object moves, and its old cell is emptied.
        Run("down", "up", "wait 0.1");
        MouseAt(Cell(4, 1));
        Run("wait 0.1", "down", "up");

        Assert.Same(plant, CellManager.Instance.GetCellByPoint(4, 1).CurrentPlantOnCell);
        Assert.Null(CellManager.Instance.GetCellByPoint(1, 1).CurrentPlantOnCell);
        Assert.Equal(Cell(4, 1).x, plant.transform.position.x, 2);
        Assert.False(CardUIManager.Instance.gloveUI.IsGloveInHand);

        // Straight after a move, the key does nothing. After ten seconds it picks the glove up, so
        // the cooldown is over within ten seconds.
        Run("key Alpha2");
        Assert.False(CardUIManager.Instance.gloveUI.IsGloveInHand);
        Run("wait 10", "key Alpha2");
        Assert.True(CardUIManager.Instance.gloveUI.IsGloveInHand);
        NoErrors();
    }

    [Fact]
    public void TheMachineGivesOneBigLightPerUseByDayAndItsCooldownGrows()
    {
        UnlockTools();
        Battle("冒险关卡4", "平方射手");
        var machine = CardUIManager.Instance.prop3UI.GetComponent<StarConversionMachineUI>();
        Run("key Alpha6");
        MouseAt(Cell(3, 3));
        Run("wait 0.1", "down", "up", "wait 0.1");
        // The first use by day gives one sun worth 50 and sets a 30-second cooldown.
        Assert.Single(Live<Sun>());
        Assert.Equal(50, Live<Sun>()[0].sunPoint);
        Assert.Equal(30, machine.cdTime);

        Run("wait 30", "key Alpha6");
        MouseAt(Cell(3, 1));
        Run("wait 0.1", "down", "up", "wait 0.1");
        Assert.Equal(3, Live<Sun>().Length);
        // After the 30 seconds, the second use brings the sun count to 3 and doubles the cooldown
        // from 30 to 60. The machine object is gone 3.5 seconds later.
        Assert.Equal(60, machine.cdTime);
        Run("wait 3.5");
        Assert.Empty(Live<StarConversionMachine>());
    }

    [Fact]
    public void AtNightTheMachineGivesOneSmallLight()
    {
        UnlockTools();
        Battle("冒险关卡6", "平方射手");
        // The count is taken first so the check below is relative, whatever suns the night level
        // already shows.
        int before = Live<Sun>().Length;
        Run("click 道具3");
        MouseAt(Cell(3, 3));
        Run("wait 0.1", "down", "up", "wait 0.1");
        Assert.Equal(before + 1, Live<Sun>().Length);
        Assert.Equal(15, Live<Sun>().Last().sunPoint);
    }
}
