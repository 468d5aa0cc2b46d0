/*
 * Checks that AdventureManager's progress survives a scene reload through its save file.
 * StartWithScene points Application.persistentDataPath at a fresh temporary folder and registers a
 * single scene that builds an AdventureManager from a given unlock list. Each test then changes
 * and saves progress, reloads the scene, runs one frame and reads the new
 * AdventureManager.Instance. PlayerLoop, SceneManager and the data path are static, so test
 * parallelization is turned off and every test resets them first.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The player's progress is saved to Adventure.data and read back by the next scene's AdventureManager.</summary>
public class ProgressSaveTests
{
    private static void StartWithScene(List<bool> inspectorUnlocks)
    {
        // A new empty folder per test means no save file from an earlier test can leak in, which
        // WithoutASaveFileTheDefaultsApply relies on.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        PlayerLoop.Reset();
        SceneManager.ClearScenes();
        SceneManager.AddScene("存档场景", () =>
        {
            var am = new GameObject("冒险管理器").AddComponent<AdventureManager>();
            // The lambda runs on every load of the scene and copies the list again, so a reloaded
            // manager starts from the original inspector values and only the save file can carry a
            // change across.
            am.isAdventureUnlockList = new List<bool>(inspectorUnlocks);
        });
        PlayerLoop.LoadSceneNow(0);
    }

    [Fact]
    public void SavedProgressIsReadBackAfterASceneLoad()
    {
        StartWithScene(new List<bool> { true, false, false });
        var first = AdventureManager.Instance;
        first.userName = "小明";
        first.isAdventureUnlockList[1] = true;
        first.difficultNum = 2;
        first.Save();

        SceneManager.LoadScene(0);
        // One frame is run so the reloaded scene's manager replaces Instance; the NotSame check
        // below confirms it is a new object.
        PlayerLoop.Frame();

        var second = AdventureManager.Instance;
        Assert.NotSame(first, second);
        Assert.Equal("小明", second.userName);
        Assert.Equal(new List<bool> { true, true, false }, second.isAdventureUnlockList);
        Assert.Equal(2, second.difficultNum);
    }

    [Fact]
    public void WithoutASaveFileTheDefaultsApply()
    {
        // All three inspector entries are true, yet {true, false, false} is expected, so without a
        // save file the manager's own defaults win and loading writes no file.
        StartWithScene(new List<bool> { true, true, true });
        var am = AdventureManager.Instance;
        Assert.Equal("用户名", am.userName);
        Assert.Equal(new List<bool> { true, false, false }, am.isAdventureUnlockList);
        Assert.Equal(1, am.difficultNum);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Adventure.data")));
    }

    [Fact]
    public void ResetDeletesTheSaveFile()
    {
        StartWithScene(new List<bool> { true, false });
        AdventureManager.Instance.isAdventureUnlockList[1] = true;
        AdventureManager.Instance.Save();
        // ResetLv runs after Save, and after the reload the second entry is false again, so the
        // reset discarded the saved unlock.
        AdventureManager.Instance.ResetLv();

        SceneManager.LoadScene(0);
        PlayerLoop.Frame();

        Assert.Equal(new List<bool> { true, false }, AdventureManager.Instance.isAdventureUnlockList);
    }
}
