/*
 * Checks the first steps of the game from the start scene: the notice canvas is dismissed, start
 * loads the menu, the resolution button sets a windowed 1920x1080 screen and cancel asks to quit,
 * and a level reaches battle with zombies within six seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start: the start scene, its buttons, and a level reaching its battle.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void TheStartSceneShowsTheTipsAndStartGameLoadsTheMenu()
    {
        Assert.Equal("开始场景", Scene);
        Assert.NotNull(Find("游玩需知画布"));

        Run("click 确认按键");
        Assert.Null(Find("游玩需知画布"));

        Run("click 开始游戏按键");
        Assert.Equal("MenuScene", Scene);
        Assert.NotNull(Find("冒险模式按键"));
        NoErrors();
    }

    [Fact]
    public void ChangeResolutionAppliesWindowed1920x1080AndCancelQuits()
    {
        Run("click 改变分辨率按键");
        // The three screen values are compared as a single tuple so one assertion covers them all.
        Assert.Equal((1920, 1080, false), (Screen.width, Screen.height, Screen.fullScreen));

        Run("click 取消按键");
        Assert.True(PlayerLoop.QuitRequested);
    }

    [Fact]
    public void ALevelReachesItsBattleAndZombiesSpawn()
    {
        Load("冒险关卡5");
        Run("wait 6");

        Assert.True(LVManager.Instance.isInGame);
        Assert.Contains(ZombieManager.Instance.zombieList, z => z != null);
        NoErrors();
    }
}
