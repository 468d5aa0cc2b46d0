using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test starts the game as `dotnet run --project host` does, with its own save folder, and
/// drives it with the start's commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        UnityEngine.Random.InitState(7);
        Game.Boot();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Assert.Equal("", Game.Run(c));
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static GameObject Find(string name) => Game.Find(name);

    /// <summary>Loads a level by name and waits for its camera to show the card picker (or the fixed cards).</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Run("wait 0.1", "wait 3.5");
    }

    /// <summary>Loads a normal level, picks the cards and starts the battle.</summary>
    protected static void Battle(string scene, params string[] cards)
    {
        Load(scene);
        foreach (var card in cards) Run("click " + card + "卡片", "wait 0.4");
        Run("click 一起摇滚吧按键", "wait 4.5");
        Assert.True(LVManager.Instance.isInGame);
    }

    protected static Vector2 Cell(int column, int line) => CellManager.Instance.GetCellByPoint(column, line).position;

    protected static void MouseAt(Vector2 p) => Run(FormattableString.Invariant($"mouse {p.x} {p.y}"));

    /// <summary>Takes the card and plants it on a cell.</summary>
    protected static Plant Plant(string card, int column, int line)
    {
        Run("click " + card + "卡片");
        MouseAt(Cell(column, line));
        Run("down", "up");
        return CellManager.Instance.GetCellByPoint(column, line).CurrentPlantOnCell;
    }

    /// <summary>A zombie from the pool, walking in its lane from x, as the zombie manager creates one.</summary>
    protected static Zombie Spawn(ZombieType type, int line, float x)
    {
        var zombie = PoolManager.Instance.GetObj(ZombieManager.Instance.GetZombieObjByType(type)).GetComponent<Zombie>();
        zombie.InitZombie(line, ZombieManager.Instance.CurrentOrderNum, new Vector3(x, 0));
        return zombie;
    }

    /// <summary>A plant from the pool on a cell, as a random box creates one.</summary>
    protected static Plant Grow(PlantType type, int column, int line)
    {
        PlantManager.Instance.CreatePlant(type, CellManager.Instance.GetCellByPoint(column, line));
        return PlantManager.Instance.plantList.Last();
    }

    protected static T[] Live<T>() where T : Component =>
        PlayerLoop.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static bool Within(float seconds, Func<bool> condition)
    {
        for (float t = 0; t <= seconds; t += PlayerLoop.Step)
        {
            if (condition()) return true;
            PlayerLoop.Frame();
        }
        return false;
    }

    protected static void NoErrors() => Assert.Empty(PlayerLoop.Errors);
}

public static class Saves
{
    /// <summary>Writes a save that unlocks every card and the given number of adventure levels.</summary>
    public static void UnlockAll(int levels = 30)
    {
        var am = AdventureManager.Instance;
        am.isAdventureUnlockList = Enumerable.Repeat(true, levels).ToList();
        am.isWhiteCardUnlockList = Enumerable.Repeat(true, 26).ToList();
        am.isGreenCardUnlockList = Enumerable.Repeat(true, 3).ToList();
        am.isPurpleCardUnlockList = Enumerable.Repeat(true, 4).ToList();
        am.Save();
    }
}
