/*
 * Walks the front end from the main menu, which every test reaches through the constructor's two
 * clicks. It checks scenes, panels, music and the save file, read straight from Adventure.data
 * under Application.persistentDataPath. Save state set through AdventureManager before a click
 * decides which level buttons and challenge cups appear.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The front end: main menu, user name, reset, difficulty, handbooks, level select and music.</summary>
public class MenuTests : GameTest
{
    public MenuTests() => Run("click 确认按键", "click 开始游戏按键");

    private static string SavePath => Path.Combine(Application.persistentDataPath, "Adventure.data");

    private static bool Playing(string bgm) => Find(bgm).GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void MenuButtonsLoadTheirScenesOrShowTheirPanels()
    {
        Run("hover 冒险模式按键");
        Assert.True(Find("轻击音效").GetComponent<AudioSource>().isPlaying);
        Run("click 迷你游戏按键");
        Assert.NotNull(Find("敬请期待界面"));
        Run("click 关闭敬请期待按键");
        Assert.Null(Find("敬请期待界面"));

        Run("click 冒险模式按键");
        Assert.Equal("AdventureMenuScene", Scene);
        Run("click 返回首页按键", "click 挑战模式按键");
        Assert.Equal("挑战模式_菜单", Scene);
        Run("click 返回首页按键", "click 斗转星移按键");
        Assert.Equal("斗转星移_菜单", Scene);
        Run("click 返回首页按键", "click 退出游戏按键");
        // The quit button is checked through PlayerLoop.QuitRequested.
        Assert.True(PlayerLoop.QuitRequested);
        NoErrors();
    }

    [Fact]
    public void ASubmittedNameIsShownSavedAndShownAgainInANewRun()
    {
        Run("click 打开取名界面按键", "type 用户名输入 星座守护者", "click 提交名字按键");

        Assert.Equal("星座守护者", Find("主菜单/用户名").GetComponent<TMPro.TMP_Text>().text);
        Assert.Contains("星座守护者", File.ReadAllText(SavePath));

        // Game.Boot starts a new run, after which 开始游戏按键 alone reaches the menu, and the name
        // comes back from the save.
        Game.Boot();
        Run("click 开始游戏按键");
        Assert.Equal("星座守护者", Find("主菜单/用户名").GetComponent<TMPro.TMP_Text>().text);
    }

    [Fact]
    public void ResetDeletesTheSaveAndReloadsTheMenuWithDefaults()
    {
        Run("click 打开取名界面按键", "type 用户名输入 小明", "click 提交名字按键");
        Run("click 重置关卡按键", "click 取消重置按键");
        Assert.True(File.Exists(SavePath));

        // Cancelling first keeps the file; confirming deletes it and reloads MenuScene with the
        // default name text.
        Run("click 重置关卡按键", "click 确认重置按键");
        Assert.False(File.Exists(SavePath));
        Assert.Equal("MenuScene", Scene);
        Assert.Equal("用户名", Find("主菜单/用户名").GetComponent<TMPro.TMP_Text>().text);
    }

    [Fact]
    public void ConfirmedDifficultyIsSavedShownInALevelAndAtTwoGrowsTheWaves()
    {
        // The slider stops at 2, the highest difficulty the waves know.
        Run("click 选项功能按键", "type 难度调节滑条 3");
        Assert.Equal("当前难度：2", Find("难度提示文本").GetComponent<TMPro.TMP_Text>().text);
        Run("click 确认难度调节按键");
        Assert.Null(Find("难度调节界面"));
        Assert.Contains("\"difficultNumData\":2", File.ReadAllText(SavePath));

        Load("冒险关卡5");
        Assert.Equal("难度：2", Find("难度提示").GetComponent<TMPro.TMP_Text>().text);
        // At difficulty 2 the wave weights are 3, 4, 6 and 9, against 2, 3, 4 and 6 at the default
        // seen in the level tests.
        Assert.Equal(new[] { 3, 4, 6, 9 }, ZombieManager.Instance.zombiesWeightPerWave);
    }

    [Fact]
    public void HandbooksShowTheirEntriesReturnHomeAndClose()
    {
        Run("click 进入图鉴按键");
        Assert.Null(Find("冒险模式按键"));
        Run("click 植物图鉴按键", "click 寒冰仙后图鉴");
        Assert.NotNull(Find("寒冰仙后介绍"));
        Assert.NotNull(Find("寒冰仙后动画"));
        Run("click 神射手图鉴");
        Assert.Null(Find("寒冰仙后介绍"));
        Assert.NotNull(Find("神射手介绍"));
        Run("click 返回首页按键");
        Assert.NotNull(Find("图鉴首页"));
        Assert.Null(Find("神射手动画"));

        foreach (var (page, entry) in new[] { ("僵尸图鉴", "舞王僵尸"), ("子弹图鉴", "羊角子弹"), ("其他图鉴", "冻结状态") })
        {
            Run($"click {page}按键", $"click {entry}图鉴");
            Assert.NotNull(Find(entry + "介绍"));
            Assert.NotNull(Find(entry + "动画"));
            Run("click 返回首页按键");
        }

        Run("click 关闭图鉴按键");
        Assert.NotNull(Find("冒险模式按键"));
        Assert.Null(Find("图鉴首页"));
        NoErrors();
    }

    [Fact]
    public void OnlyUnlockedLevelsHaveButtonsPagesTurnAndAButtonLoadsItsLevel()
    {
        // Twelve entries: levels 1 and 2 open, 3 to 11 locked, and index 11, level 12, open. 第12关
        // is reached on the second page, which has 上一页按钮.
        AdventureManager.Instance.isAdventureUnlockList = new[] { true, true, false }.Concat(Enumerable.Repeat(false, 8)).Concat(new[] { true }).ToList();
        AdventureManager.Instance.Save();
        Run("click 冒险模式按键");
        Assert.NotNull(Find("第1关"));
        Assert.NotNull(Find("第2关"));
        Assert.Null(Find("第3关"));
        Assert.Null(Find("上一页按钮"));

        Run("click 下一页按钮");
        Assert.Null(Find("第2关"));
        Assert.NotNull(Find("第12关"));
        Run("click 上一页按钮");
        Assert.NotNull(Find("第2关"));

        Run("click 第2关");
        Assert.Equal("冒险关卡2", Scene);
        Assert.Equal(2, LVManager.Instance.levelNum);
    }

    [Fact]
    public void ChallengeButtonsLoadTheirLevelsInOrderAndFinishedOnesShowACup()
    {
        AdventureManager.Instance.isChallengFinishList = new[] { false, true }.ToList();
        AdventureManager.Instance.Save();
        Run("click 挑战模式按键");
        Assert.Null(Find("挑战1/奖杯"));
        Assert.NotNull(Find("挑战2/奖杯"));

        Run("click 挑战3");
        Assert.Equal("挑战关卡3", Scene);
        // The third challenge button opens 挑战关卡3 with levelNum 2, so challenge numbers start at
        // zero there. Only the finished challenge 2 shows a cup.
        Assert.Equal((LevelModeType.挑战模式, 2), (LVManager.Instance.LevelModeType, LVManager.Instance.levelNum));
    }

    [Fact]
    public void TimePassesButtonsLoadTheNightAndDayLevels()
    {
        Run("click 斗转星移按键", "click 斗转星移-黑夜关卡按键");
        Assert.Equal("斗转星移_黑夜", Scene);
        Assert.False(LVManager.Instance.IsDay);

        SceneManagement("斗转星移_菜单");
        Run("click 斗转星移-白昼关卡按键");
        Assert.Equal("斗转星移_白昼", Scene);
        Assert.True(LVManager.Instance.IsDay);
    }

    /// <summary>
    /// Opens a scene directly and waits 0.1 seconds, here to return to 斗转星移_菜单 between the two
    /// buttons.
    /// </summary>
    private static void SceneManagement(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Run("wait 0.1");
    }

    [Fact]
    public void VolumeSlidersSetTheMixerAndEachSceneHasItsMusic()
    {
        Assert.True(Playing("背景音乐0"));
        Run("type 音乐音量 0.1");
        // The mixer sits in a private field, so it is read through reflection.
        var mixer = (UnityEngine.Audio.AudioMixer)typeof(UI_VolumeSlider).GetField("audioMixer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find("音乐音量").GetComponent<UI_VolumeSlider>());
        Assert.True(mixer.GetFloat("BGM", out float db));
        // A slider value of 0.1 gives -20 dB, equal to 20 × log10(0.1).
        Assert.Equal(-20, db, 3);

        // 背景音乐1 plays in the level menu and on the card panel of 冒险关卡5, and 背景音乐2 replaces it once
        // the battle is under way at 6 seconds.
        Run("click 冒险模式按键");
        Assert.True(Playing("背景音乐1"));
        Load("冒险关卡5");
        Assert.True(Playing("背景音乐1"));
        Run("wait 6");
        Assert.True(Playing("背景音乐2"));
        Assert.False(Playing("背景音乐1"));
    }
}
