// The start (host/): does the engine's part for this game. This file: the scenes in build order, each built with the objects, inspector values and inspector wiring the code reads.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// Each builder runs when its scene is loaded and creates every object from code, assigning the
    /// inspector fields directly.
    /// </summary>
    internal static class Scenes
    {
        public const string StartScene = "开始场景";

        /// <summary>Registers the scenes in build order.</summary>
        public static void Register()
        {
            // Registration order is build order, so the start scene comes first.
            SceneManager.AddScene(StartScene, BuildStart);
            SceneManager.AddScene("MenuScene", BuildMenu);
            SceneManager.AddScene("AdventureMenuScene", BuildAdventureMenu);
            var adventures = Levels.Adventures();
            // The scene count before any adventure is added. With only the three scenes above
            // registered it is 3, so the list holds 3 to 32.
            int firstAdventure = SceneManager.sceneCountInBuildSettings;
            // foreach gives each iteration a fresh lv, so every lambda builds its own level. The
            // Level object lives on in the closure and is reused each time the scene is rebuilt.
            foreach (var lv in adventures) SceneManager.AddScene(lv.scene, () => BuildLevel(lv));
            // Kept statically for BuildAdventureMenu, so Register must run before that menu is
            // built.
            adventureSceneList = Enumerable.Range(firstAdventure, adventures.Count).ToList();
            SceneManager.AddScene("挑战模式_菜单", BuildChallengeMenu);
            foreach (var lv in Levels.Challenges()) SceneManager.AddScene(lv.scene, () => BuildLevel(lv));
            SceneManager.AddScene("斗转星移_菜单", BuildTimePassesMenu);
            SceneManager.AddScene("斗转星移_黑夜", () => BuildLevel(Levels.TimePasses("斗转星移_黑夜", false)));
            SceneManager.AddScene("斗转星移_白昼", () => BuildLevel(Levels.TimePasses("斗转星移_白昼", true)));
            var test = Levels.TestScene();
            SceneManager.AddScene(test.scene, () => BuildLevel(test));
        }

        /// <summary>
        /// Filled by Register and copied into the adventure menu's controller.
        /// </summary>
        private static List<int> adventureSceneList;

        #region 每个场景都有的
        /// <summary>Camera, event system, the game manager, the audio manager and the adventure manager; returns the camera.</summary>
        private static Transform Common(float cameraX)
        {
            // Every scene gets these managers fresh. Levels pass -1.5 for the camera x; menus pass
            // 0.
            var cam = Obj("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.transform.position = new Vector3(cameraX, 0, -10);
            Obj("EventSystem");
            Obj("GameManager").AddComponent<GameManager>();

            var audio = Obj("AudioManager").AddComponent<AudioManager>();
            // Twelve background-music sources, named 背景音乐0 to 背景音乐11. The bgm numbers the levels
            // use run from 2 to 5.
            var bgm = new AudioSource[12];
            for (int i = 0; i < bgm.Length; i++) bgm[i] = Obj("背景音乐" + i, audio.transform).AddComponent<AudioSource>();
            // Set before Fill, so Fill sees a non-empty array and leaves it alone. Otherwise it
            // would put a single placeholder in an empty one.
            Assets.Set(audio, "bgm", bgm);
            Fill(audio);

            var adventure = Obj("AdventureManager").AddComponent<AdventureManager>();
            // Only the first entry of each unlock list starts true; the green list has 3 entries
            // and the purple list has 4.
            adventure.isAdventureUnlockList = new List<bool> { true };
            adventure.isWhiteCardUnlockList = new List<bool> { true };
            adventure.isGreenCardUnlockList = new List<bool> { true, false, false };
            adventure.isPurpleCardUnlockList = new List<bool> { true, false, false, false };
            // Starts at 1, the difficulty slider's minimum.
            adventure.difficultNum = 1;
            return cam.transform;
        }
        #endregion

        #region 开始与菜单
        private static void BuildStart()
        {
            var canvas = Canvas("画布", Common(0));
            var start = Obj("开始场景控制器", canvas.transform).AddComponent<StartSceneController>();
            // The start buttons sit under the canvas. Confirm and cancel are children of the tips
            // panel, so they hide along with it.
            start.startGameButton = Button("开始游戏按键", canvas.transform, 0, -200);
            start.changeResolutionButton = Button("改变分辨率按键", canvas.transform, 0, -300);
            start.travelTipsPanel = Panel("游玩需知画布", canvas.transform);
            start.confirmButton = Button("确认按键", start.travelTipsPanel.transform, -100, -200);
            start.cancelButton = Button("取消按键", start.travelTipsPanel.transform, 100, -200);
        }

        private static void BuildMenu()
        {
            var canvas = Canvas("画布", Common(0)).transform;
            var menu = Obj("主菜单", canvas).AddComponent<MenuSceneController>();
            var t = menu.transform;
            menu.userName = Text("用户名", t, "", -700, 450);
            menu.adventureModeButton = Button("冒险模式按键", t, 300, 300);
            // Only the adventure button carries MouseAudio.
            menu.adventureModeButton.gameObject.AddComponent<MouseAudio>();
            menu.challengeModeButton = Button("挑战模式按键", t, 300, 150);
            menu.miniGameButton = Button("迷你游戏按键", t, 300, 0);
            menu.TimePassesButton = Button("斗转星移按键", t, 300, -150);
            menu.handbookButton = Button("进入图鉴按键", t, -300, -300);
            menu.optionButton = Button("选项功能按键", t, 0, -300);
            menu.exitGameButton = Button("退出游戏按键", t, 300, -300);
            menu.openInputNameButton = Button("打开取名界面按键", t, -700, 380);
            menu.resetLvButton = Button("重置关卡按键", t, -700, 310);

            menu.comingSoonPanel = Panel("敬请期待界面", t);
            menu.closeComingSoonButton = Button("关闭敬请期待按键", menu.comingSoonPanel.transform, 0, -100);
            menu.inputNamePanel = Panel("输入名字界面", t);
            // The input field sits on a bare UI object inside the name panel, so it shows and
            // hides with that panel.
            var inputField = UI("用户名输入", menu.inputNamePanel.transform);
            menu.userNameInputField = inputField.AddComponent<TMP_InputField>();
            menu.closeInputNameButton = Button("关闭取名界面按键", menu.inputNamePanel.transform, -100, -100);
            menu.submitNameButton = Button("提交名字按键", menu.inputNamePanel.transform, 100, -100);
            menu.resetLvPanel = Panel("重置关卡界面", t);
            menu.confirmResetLvButton = Button("确认重置按键", menu.resetLvPanel.transform, -100, -100);
            menu.cancelResetLvButton = Button("取消重置按键", menu.resetLvPanel.transform, 100, -100);

            // The difficulty panel starts hidden; its own Start wires it the first time it opens.
            menu.adjustDifficultPanel = Panel("难度调节界面", t, 0, 0, false);
            // AdjustDifficultUI is added while the panel is inactive.
            var difficult = menu.adjustDifficultPanel.AddComponent<AdjustDifficultUI>();
            var slider = UI("难度调节滑条", difficult.transform).AddComponent<Slider>();
            // A whole-number slider from 1 to 2 offers exactly two values, starting at 1.
            slider.minValue = 1;
            slider.maxValue = 2;
            slider.wholeNumbers = true;
            slider.value = 1;
            // Wired persistently, as the inspector would do, so each value change calls
            // OnAddEventWhenSliderChange on the panel.
            slider.onValueChanged.AddPersistentListener(difficult, "OnAddEventWhenSliderChange");
            difficult.adjustDifficultSlider = slider;
            difficult.tipText = Text("难度提示文本", difficult.transform);
            difficult.confirmDifficultButton = Button("确认难度调节按键", difficult.transform, -100, -100);
            difficult.cancelDifficultButton = Button("关闭难度调节按键", difficult.transform, 100, -100);

            // One mixer is shared by both volume sliders; each slider sets its own audioType,
            // "BGM" or "SFX".
            var mixer = new UnityEngine.Audio.AudioMixer { name = "混音器" };
            VolumeSlider("音乐音量", "BGM", mixer, t, -500);
            VolumeSlider("音效音量", "SFX", mixer, t, -560);

            BuildHandbook(canvas);
        }

        /// <summary>
        /// Both volume sliders sit at x = -600, 60 canvas pixels apart. They start at the maximum,
        /// 1.
        /// </summary>
        private static void VolumeSlider(string name, string audioType, UnityEngine.Audio.AudioMixer mixer, Transform parent, float y)
        {
            var go = UI(name, parent, -600, y);
            var slider = go.AddComponent<Slider>();
            // The lower bound stays just above zero rather than at 0.
            slider.minValue = 0.0001f;
            slider.maxValue = 1;
            slider.value = 1;
            var volume = go.AddComponent<UI_VolumeSlider>();
            volume.slider = slider;
            volume.audioType = audioType;
            Assets.Set(volume, "audioMixer", mixer);
            Assets.Set(volume, "multiplier", 20f);
            // Each change of the slider calls OnAdjustSliderValue on the UI_VolumeSlider.
            slider.onValueChanged.AddPersistentListener(volume, "OnAdjustSliderValue");
        }

        /// <summary>The handbook sits beside the menu under the same canvas, so it stays active when the menu hides.</summary>
        private static void BuildHandbook(Transform canvas)
        {
            // Everything goes under the handbook object, so its children share its visibility.
            var book = Obj("图鉴", canvas).AddComponent<HandbookUIManager>();
            var t = book.transform;
            book.closeHandbookButton = Button("关闭图鉴按键", t, 800, 450);
            book.handbookHomePage = Panel("图鉴首页", t);
            book.handbookHomePageAnim = Obj("图鉴首页动画", t);
            book.allHandbookButtonList = new List<Button>();
            book.allHandbookList = new List<GameObject>();
            string[] pages = { "植物图鉴", "僵尸图鉴", "子弹图鉴", "其他图鉴" };
            for (int i = 0; i < pages.Length; i++)
            {
                // The four home-page buttons sit at x = -300, -100, 100 and 300.
                book.allHandbookButtonList.Add(Button(pages[i] + "按键", book.handbookHomePage.transform, -300 + 200 * i, 0));
                // Buttons and page panels are index-matched. The code below reads
                // allHandbookList[0] to [3] in this same order.
                book.allHandbookList.Add(Panel(pages[i], t));
            }

            var plantAnim = Obj("植物图鉴动画", t).AddComponent<PlantHandbookAnim>();
            var plants = book.allHandbookList[0].AddComponent<PlantHandbook>();
            plants.plantHandbookAnim = plantAnim;
            // Entry names come from each card prefab's plantType, in CardConf's list order, so
            // handbook entries follow the card lists.
            var white = Assets.CardConf.allWhitePlantsCardList.Select(c => c.GetComponent<Card>().plantType.ToString()).ToArray();
            var green = Assets.CardConf.allGreenPlantsCardList.Select(c => c.GetComponent<Card>().plantType.ToString()).ToArray();
            var purple = Assets.CardConf.allPurplePlantsCardList.Select(c => c.GetComponent<Card>().plantType.ToString()).ToArray();
            (plants.whiteCardList, plants.whiteCardIntroductionList, plantAnim.whitePlantAnimList) = Entries(plants.transform, plantAnim.transform, white);
            (plants.greenCardList, plants.greenCardIntroductionList, plantAnim.greenPlantAnimList) = Entries(plants.transform, plantAnim.transform, green);
            (plants.purpleCardList, plants.purpleCardIntroductionList, plantAnim.purplePlantAnimList) = Entries(plants.transform, plantAnim.transform, purple);
            plants.returnHomePageButton = Button("返回首页按键", plants.transform, 800, -450);

            // The zombie, bullet and other animation holders start inactive; the plant one starts
            // active.
            var zombieAnim = Obj("僵尸图鉴动画", t, 0, 0, false).AddComponent<ZombieHandbookAnim>();
            var zombies = book.allHandbookList[1].AddComponent<ZombieHandbook>();
            zombies.zombieHandbookAnim = zombieAnim;
            (zombies.zombieCardList, zombies.zombieCardIntroductionList, zombieAnim.zombieAnimList) =
                Entries(zombies.transform, zombieAnim.transform, System.Enum.GetNames(typeof(ZombieType)));
            zombies.returnHomePageButton = Button("返回首页按键", zombies.transform, 800, -450);

            var bulletAnim = Obj("子弹图鉴动画", t, 0, 0, false).AddComponent<BulletHandbookAnim>();
            var bullets = book.allHandbookList[2].AddComponent<BulletHandbook>();
            bullets.bulletHandbookAnim = bulletAnim;
            var bt = bullets.transform;
            var at = bulletAnim.transform;
            (bullets.starBulletList, bullets.starBulletIntroductionList, bulletAnim.starBulletAnimList) = Entries(bt, at, "星星子弹", "寒冰星星子弹", "火焰星星子弹", "雷电星星子弹", "金箭子弹", "火箭子弹", "星焰子弹");
            (bullets.penetrateBulletList, bullets.penetrateBulletIntroductionList, bulletAnim.penetrateBulletAnimList) = Entries(bt, at, "白灵尖刺子弹", "月灵子弹", "鳄梨冲刺子弹");
            (bullets.traceBulletList, bullets.traceBulletIntroductionList, bulletAnim.traceBulletAnimList) = Entries(bt, at, "粉色星星子弹", "猎犬水草子弹");
            (bullets.throwBulletList, bullets.throwBulletIntroductionList, bulletAnim.throwBulletAnimList) = Entries(bt, at, "莲蓬子弹");
            (bullets.catapultBulletList, bullets.catapultBulletIntroductionList, bulletAnim.catapultBulletAnimList) = Entries(bt, at, "羊角子弹", "治愈回力标子弹");
            (bullets.otherBulletList, bullets.otherBulletIntroductionList, bulletAnim.otherBulletAnimList) = Entries(bt, at, "孢子子弹", "毒孢子子弹", "气泡子弹", "毒气泡子弹", "蟹钳子弹", "鱼雷子弹", "大型鱼雷子弹", "触电子弹");
            (bullets.zombieOtherBulletList, bullets.zombieOtherBulletIntroductionList, bulletAnim.zombieOtherBulletAnimList) = Entries(bt, at, "橄榄球子弹", "蓝橄球子弹");
            bullets.returnHomePageButton = Button("返回首页按键", bt, 800, -450);

            var otherAnim = Obj("其他图鉴动画", t, 0, 0, false).AddComponent<OtherHandbookAnim>();
            var others = book.allHandbookList[3].AddComponent<OtherHandbook>();
            others.otherHandbookAnim = otherAnim;
            var ot = others.transform;
            var oat = otherAnim.transform;
            (others.starLightList, others.starLightIntroductionList, otherAnim.starLightAnimList) = Entries(ot, oat, "小型星光", "中型星光", "大型星光", "月光");
            (others.propList, others.propIntroductionList, otherAnim.propAnimList) = Entries(ot, oat, "铲子", "手套", "星光转换机");
            (others.obstacleList, others.obstacleIntoducionList, otherAnim.obstacleAnimList) = Entries(ot, oat, "撑杆", "寻星背包", "小学生书包", "搁浅海豚");
            (others.abnormalStateList, others.abnormalStateIntroductionList, otherAnim.abnormalStateAnimList) = Entries(ot, oat, "中毒状态", "冻结状态", "寒冷状态", "烧伤状态", "触电状态");
            others.returnHomePageButton = Button("返回首页按键", ot, 800, -450);
        }

        /// <summary>A button, an introduction and an animation per entry, matched by index.</summary>
        private static (List<Button>, List<GameObject>, List<GameObject>) Entries(Transform page, Transform anims, params string[] names)
        {
            var buttons = new List<Button>();
            var intros = new List<GameObject>();
            var animList = new List<GameObject>();
            for (int i = 0; i < names.Length; i++)
            {
                // Ten buttons per row, 100 pixels apart. For i = 13: x = -800 + 100·3 = -500 and y
                // = 300 - 100·1 = 200.
                buttons.Add(Button(names[i] + "图鉴", page, -800 + 100 * (i % 10), 300 - 100 * (i / 10)));
                // Every introduction panel sits at the same spot, (400, 0), so they overlap one
                // another.
                intros.Add(Panel(names[i] + "介绍", page, 400, 0));
                // The animation objects go under the separate anims holder, not under the page.
                animList.Add(Obj(names[i] + "动画", anims));
            }
            return (buttons, intros, animList);
        }

        private static void BuildAdventureMenu()
        {
            var canvas = Canvas("画布", Common(0)).transform;
            var menu = Obj("冒险选关", canvas).AddComponent<AdventureMenuSceneController>();
            menu.backToMenuButton = Button("返回首页按键", menu.transform, -800, 450);
            menu.previousPageButton = Button("上一页按钮", menu.transform, -800, 0);
            menu.nextPageButton = Button("下一页按钮", menu.transform, 800, 0);
            menu.adventureList = new List<Button>();
            menu.adventurePage = new List<GameObject>();
            // Three pages of ten give 30 buttons, one per adventure level. Button i on page p is
            // level p·10 + i + 1.
            for (int p = 0; p < 3; p++)
            {
                var page = Panel("选关页面" + (p + 1), menu.transform);
                menu.adventurePage.Add(page);
                for (int i = 0; i < 10; i++)
                    menu.adventureList.Add(Button("第" + (p * 10 + i + 1) + "关", page.transform, -400 + 200 * (i % 5), 100 - 200 * (i / 5)));
            }
            // The menu gets its own copy of the scene-index list.
            menu.adventureSceneList = new List<int>(adventureSceneList);
        }

        private static void BuildChallengeMenu()
        {
            var canvas = Canvas("画布", Common(0)).transform;
            var menu = Obj("挑战选关", canvas).AddComponent<ChallengeMenuSceneController>();
            menu.backToMenuButton = Button("返回首页按键", menu.transform, -800, 450);
            menu.challengList = new List<LevelSelectButton>();
            // A 3×3 grid of the nine challenge levels. For i = 4: x = -400 + 400·1 = 0 and y = 200
            // - 200·1 = 0.
            for (int i = 0; i < 9; i++)
            {
                var button = Button("挑战" + (i + 1), menu.transform, -400 + 400 * (i % 3), 200 - 200 * (i / 3));
                var select = button.gameObject.AddComponent<LevelSelectButton>();
                select.cupImage = Panel("奖杯", button.transform);
                menu.challengList.Add(select);
            }
        }

        private static void BuildTimePassesMenu()
        {
            var canvas = Canvas("画布", Common(0)).transform;
            // The time-passes menu gets no hand-built parts; Fill supplies all of its fields.
            Fill(Obj("斗转星移选关", canvas).AddComponent<TimePassesMenuSceneController>());
        }
        #endregion

        #region 关卡
        private static void BuildLevel(Level lv)
        {
            // Level cameras sit at x = -1.5, and the card and UI canvases below follow that
            // camera.
            var cam = Common(-1.5f);
            var lvManager = Obj("关卡管理器").AddComponent<LVManager>();
            lvManager.levelType = lv.type;
            lvManager.LevelModeType = lv.mode;
            lvManager.levelExpandType = lv.expand;
            lvManager.levelZombieType = lv.body;
            lvManager.levelNum = lv.levelNum;
            lvManager.levelBgmNum = lv.bgm;
            lvManager.unlockCardOrder = lv.unlockCardOrder;
            lvManager.IsDay = lv.day;
            lvManager.entranceOfHouse = Obj("房门口", null, -10f, -0.5f).transform;

            Obj("植物管理器").AddComponent<PlantManager>();
            Obj("手管理器").AddComponent<HandManager>();
            Obj("工具管理器").AddComponent<ToolManager>();
            Obj("特效管理器").AddComponent<SpecialEffectManager>();
            var bullets = Obj("子弹管理器").AddComponent<BulletManager>();
            // Bullet limits in world units: ±13 horizontally, ±7 vertically.
            bullets.maxLeftDis = -13;
            bullets.maxRightDis = 13;
            bullets.maxUpDis = 7;
            bullets.maxDownDis = -7;
            bullets.clearBulletTime = 1;

            // Water levels have 6 lanes and place the lawn at y = -4.2; land levels have 5 lanes
            // at y = -4.
            int lines = lv.water ? 6 : 5;
            var cells = Obj("草坪", null, -6.5f, lv.water ? -4.2f : -4f).AddComponent<CellManager>();
            cells.line = lines;
            cells.isContainWater = lv.water;
            for (int i = 0; i < lines; i++)
            {
                // With water, lanes 2 and 3 are water and 0, 1, 4 and 5 are land. Without water,
                // lanes 0 to 4 are all land.
                if (lv.water && (i == 2 || i == 3)) cells.waterLineList.Add(i);
                else cells.landLineList.Add(i);
            }
            // One cart per lane. Water lanes get the pool-cleaner kind.
            for (int i = 0; i < lines; i++) Cart(i, lv.water && (i == 2 || i == 3));

            var sun = Obj("星光管理器").AddComponent<SunManager>();
            sun.sunPoint = lv.sun;
            sun.produceTime = 8;
            // The sun spawner sits 6 units above centre as a 12×1 strip. The landing area is 12×5,
            // centred 1 unit below.
            sun.sunBox = Obj("星光孵化器", null, -1.5f, 6f);
            Sprite(sun.sunBox, "星光孵化器", 12, 1);
            sun.sunTargetPosition = Obj("星光降落范围", null, -1.5f, -1f);
            Sprite(sun.sunTargetPosition, "星光降落范围", 12, 5);

            var zombies = Obj("僵尸管理器").AddComponent<ZombieManager>();
            // Prefabs are added in lv.zombies order.
            foreach (var z in lv.zombies) zombies.currentLevelZombieTypeList.Add(ZombiePrefab(z));
            zombies.bigWaveNum = lv.bigWaves;
            // ZombieManager gets its own copy, so changes during play do not alter the Level that
            // is reused when the scene reloads.
            zombies.zombiesWeightPerWave = (int[])lv.weights.Clone();
            // The wave count is tied to the weights, so default levels have 4 waves.
            zombies.wave = lv.weights.Length;
            var box = Obj("僵尸孵化器", null, 8.5f, -0.5f);
            zombies.zombieBoxRender = Sprite(box, "僵尸孵化器", 2, 6);

            if (lv.fog) Mist();

            // The level's own UI, under a canvas that follows the camera.
            var ui = Canvas("界面", cam).transform;
            var uiManager = ui.gameObject.AddComponent<UIManager>();
            zombies.zombieSlider = UI("僵尸进度条", ui, 600, -500).AddComponent<Slider>();
            lvManager.difficultTip = Text("难度提示", ui, "", 800, -500);
            var tips = Obj("关卡提示", ui).AddComponent<LevelTipManager>();
            tips.tipText = Text("提示文本", tips.transform);
            // The tip text starts hidden.
            tips.tipText.gameObject.SetActive(false);
            BuildLevelUI(uiManager, ui);
            // Must follow BuildLevelUI, which creates rollTurf.
            uiManager.rollTurf.index = lv.roll;

            // The cards get a second camera-following canvas of their own.
            var cardCanvas = Canvas("卡片界面", cam);
            BuildCardUI(cardCanvas.AddComponent<CardUIManager>(), lv);

            BuildRewardUI(ui);
            // Only levels whose expand is not 纯游戏 (the first three adventures) get the story and
            // dialog.
            if (lv.expand != LevelExpandType.纯游戏) BuildStory(ui, uiManager);
        }

        private static Zombie ZombiePrefab(ZombieType type)
        {
            // Scans ZombieConf's public GameObject fields and returns the first prefab whose
            // Zombie has the wanted type. It returns null when no prefab matches.
            foreach (var f in typeof(ZombieConf).GetFields())
                if (f.FieldType == typeof(GameObject) && f.GetValue(Assets.ZombieConf) is GameObject go && go != null && go.GetComponent<Zombie>() is Zombie z && z.zombieType == type)
                    return z;
            return null;
        }

        private static void Cart(int lane, bool pool)
        {
            var go = Obj((pool ? "泳池清理车" : "小推车") + lane, null, -7.8f, 0);
            go.AddComponent<Rigidbody2D>();
            // The trigger box is raised 0.3 units above the cart's pivot.
            Box(go, 1, 1, 0, 0.3f);
            Sprite(go, "小推车");
            var cart = go.AddComponent<Cart>();
            cart.lineNum = lane;
            // cartType is set before Fill, and Fill never overwrites a set value.
            if (pool) Assets.Set(cart, "cartType", CartType.泳池清理车);
            Fill(cart);
            // Relies on Fill having given waterMask an object to switch off.
            cart.waterMask.SetActive(false);
        }

        private static void Mist()
        {
            var mist = Obj("迷雾管理器").AddComponent<MistManager>();
            // The mist holder starts 12 units to the right.
            mist.mistFather = Obj("迷雾", null, 12f, -4f);
            mist.mist1 = Assets.Mist1;
            mist.mist2 = Assets.Mist2;
        }

        private static void BuildLevelUI(UIManager ui, Transform canvas)
        {
            ui.prepareUI = UI("准备界面", canvas).AddComponent<PrepareUI>();
            // Events at 1.9 seconds in a 2-second clip fire just before the clip ends.
            Anim(ui.prepareUI.gameObject, "准备开始", State("准备开始", 2f, events: "OnShowComplete@1.9"));
            ui.failUI = UI("失败界面", canvas).AddComponent<FailUI>();
            Anim(ui.failUI.gameObject, "僵尸吃掉了你的脑子", State("僵尸吃掉了你的脑子", 2f, events: "ShowFailSettlement@1.9"));
            ui.bigWaveUI = UI("大波僵尸提示", canvas).AddComponent<BigWaveUI>();
            // "空" is the idle default and loops. The big-wave clip plays once and fires no event.
            Anim(ui.bigWaveUI.gameObject, "空", State("空", 1f, loop: true), State("一大波僵尸即将来袭", 2f));
            ui.rollTurf = UI("卷草皮", canvas).AddComponent<RollTurf>();
            Anim(ui.rollTurf.gameObject, "空", State("空", 1f, loop: true),
                State("卷3路草皮", 2f, events: "OnShowComplete@1.9"), State("卷24路草皮", 2f, events: "OnShowComplete@1.9"), State("卷15路草皮", 2f, events: "OnShowComplete@1.9"));
            // Fill then supplies whatever roll-turf fields are still empty.
            Fill(ui.rollTurf);

            // Each button calls the named UIManager method persistently, so these strings must
            // match method names.
            ui.menuButton = Button("菜单按键", canvas, 850, 480, ui, "OnOpenMenuButtonClick").gameObject;
            ui.slowTimeButton = Button("减速按键", canvas, 650, 480, ui, "OnSlowTime").gameObject;
            ui.quickTimeButton = Button("加速按键", canvas, 550, 480, ui, "OnQuickTime").gameObject;
            ui.changeCardListSortButton = Button("卡槽层级按键", canvas, 450, 480, ui, "OnChangeCardListSort").gameObject;

            ui.menuInterface = Panel("菜单界面", canvas, 0, 0, false);
            var menu = ui.menuInterface.transform;
            // The menu's buttons are not stored anywhere; they only need their wiring.
            Button("返回游戏按键", menu, 0, -200, ui, "OnCloseMenuButtonClick");
            Button("返回主菜单按键", menu, 0, 100, ui, "OnBackMainScene");
            Button("返回选关按键", menu, 0, 0, ui, "OnBackToChooseLvScene");
            Button("重新开始按键", menu, 0, -100, ui, "OnRestartGame");
            ui.fullScreenToggle = UI("全屏开关", menu, 0, 200).AddComponent<Toggle>();

            ui.preventClick = Panel("遮挡", canvas, 0, 0, false);
            // Fully transparent (alpha 0), so while it is active it blocks clicks without being
            // seen.
            ui.preventClick.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            ui.failSettlement = Panel("失败结算", canvas, 0, 0, false);
            var fail = ui.failSettlement.transform;
            Button("失败返回主菜单按键", fail, 0, 100, ui, "OnBackMainScene");
            Button("失败返回选关按键", fail, 0, 0, ui, "OnBackToChooseLvScene");
            Button("失败重新开始按键", fail, 0, -100, ui, "OnRestartGame");
        }

        private static void BuildCardUI(CardUIManager cards, Level lv)
        {
            var t = cards.transform;
            cards.GetComponent<Canvas>().sortingLayerName = "UI";
            cards.sunPointText = Text("星光数", t, "", -880, 400);
            cards.shovelUI = UI("铲子UI", t, 300, 470).AddComponent<ShovelUI>();
            cards.shovelUI.gameObject.AddComponent<Image>();
            Fill(cards.shovelUI);
            cards.gloveUI = UI("手套UI", t, 400, 470).AddComponent<GloveUI>();
            cards.gloveUI.gameObject.AddComponent<Image>();
            Fill(cards.gloveUI);
            cards.prop3UI = UI("道具3", t, 500, 470);
            cards.prop3UI.AddComponent<Image>();
            // prop3UI is kept as a GameObject. Its StarConversionMachineUI is added and filled but
            // not stored.
            Fill(cards.prop3UI.AddComponent<StarConversionMachineUI>());

            if (lv.type == LevelType.传送带游戏)
            {
                var convey = UI("传送带", t, -300, 600).AddComponent<ConveyCardListUI>();
                convey.cardsTroughNum = 8;
                convey.intervalTime = 5;
                convey.conveyCardSpeed = 2;
                // Card prefabs are looked up by plant type, in lv.cards order.
                foreach (var type in lv.cards) convey.conveyCardTypeList.Add(Assets.Cards[type].GetComponent<Card>());
                convey.conveyCardList = new List<Card>();
                convey.cardsTrougBgFather = UI("传送带卡槽背景", convey.transform);
                convey.conveyCardFather = UI("传送带卡片", convey.transform);
                convey.createCardTransform = UI("生成卡片的位置", convey.transform, 500, 0).transform;
                cards.conveyCardListUI = convey;
                // Conveyor levels stop here, with no card slot and no picker.
                return;
            }

            var list = UI("卡槽", t, -300, 600).AddComponent<CardListUI>();
            // Time-passes and locked-card levels get 12 slots; every other type gets 8.
            list.cardsTroughNum = lv.type == LevelType.斗转星移游戏 || lv.type == LevelType.锁定卡片游戏 ? 12 : 8;
            list.cardsTrougBgFather = UI("卡槽背景", list.transform);
            cards.cardListUI = list;
            if (lv.type == LevelType.种子雨游戏)
                foreach (var type in lv.cards) cards.seedRainCardList.Add(Assets.Cards[type].GetComponent<Card>());
            if (lv.type == LevelType.锁定卡片游戏)
                foreach (var type in lv.cards) cards.lockCardList.Add(Assets.Cards[type].GetComponent<Card>());
            // Only normal levels go on to build the card picker.
            if (lv.type != LevelType.正常游戏) return;

            // The card picker, below the screen until the camera has panned.
            var excel = UI("选卡界面", t, 0, -1010).AddComponent<CardChooseExcelUI>();
            // Each chained assignment gives both counts the size of the matching CardConf list.
            excel.whiteCardBgNum = excel.currentWhiteCardsCanChooseNum = Assets.CardConf.allWhitePlantsCardList.Count;
            excel.greenCardBgNum = excel.currentGreenCardsCanChooseNum = Assets.CardConf.allGreenPlantsCardList.Count;
            excel.purpleCardBgNum = excel.currentPurplrCardsCanChooseNum = Assets.CardConf.allPurplePlantsCardList.Count;
            // The three tables are added in white, green and purple order, matching the three
            // buttons below.
            foreach (var name in new[] { "白卡表格", "绿卡表格", "紫卡表格" }) excel.allCardExcelList.Add(UI(name, excel.transform));
            excel.showWhiteCardExcelButton = Button("白卡按键", excel.transform, -300, 400);
            excel.showGreenCardExcelButton = Button("绿卡按键", excel.transform, -200, 400);
            excel.showPurpleCardExcelButton = Button("紫卡按键", excel.transform, -100, 400);
            excel.rockTogetherButton = Button("一起摇滚吧按键", excel.transform, 300, -400);
            excel.chooseLastCardButton = Button("重选上次卡片按键", excel.transform, 100, -400);
            Fill(excel);
            cards.cardChooseExcelUI = excel;
        }

        private static void BuildRewardUI(Transform canvas)
        {
            // The loot panel and the cup panel each get their own back and next buttons.
            var reward = Obj("战利品管理器", canvas).AddComponent<RewardManager>();
            reward.rewardInformation = Panel("战利品界面", reward.transform);
            reward.backChooseLvButton1 = Button("战利品界面返回选关界面按键", reward.rewardInformation.transform, -200, -400);
            reward.nextLvButton1 = Button("战利品界面下一关按键", reward.rewardInformation.transform, 200, -400);
            var note = UI("纸条", reward.rewardInformation.transform).AddComponent<RewardIntroduction>();
            // The note's two buttons call RewardIntroduction methods persistently.
            Button("纸条返回冒险菜单按键", note.transform, -200, -300, note, "OnBackAdventureMenu");
            Button("纸条下一关按键", note.transform, 200, -300, note, "OnEnterNextLevel");
            reward.cupRewardInformation = Panel("奖杯界面", reward.transform);
            reward.backChooseLvButton2 = Button("奖杯界面返回选关界面按键", reward.cupRewardInformation.transform, -200, -400);
            reward.nextLvButton2 = Button("奖杯界面下一关按键", reward.cupRewardInformation.transform, 200, -400);
        }

        /// <summary>The story panels and the dialog that starts the level when it closes.</summary>
        private static void BuildStory(Transform canvas, UIManager ui)
        {
            var story = Panel("背景故事", canvas).AddComponent<BackgroundStory>();
            // The panels alternate between x = 1200 and x = -1200, beyond the edges of a 1920×1080
            // view.
            story.story1 = Panel("故事1", story.transform, 1200, 0);
            story.story2 = Panel("故事2", story.transform, -1200, 0);
            story.story3 = Panel("故事3", story.transform, 1200, 0);
            story.story4 = Panel("故事4", story.transform, -1200, 0);
            story.startText = Text("点击开始", story.transform, "点击开始").gameObject;
            story.continueText = Text("点击继续", story.transform, "点击继续").gameObject;
            // Starts hidden, so only the start prompt shows at first.
            story.continueText.SetActive(false);
            // The dialog starts inactive, 300 pixels below centre.
            var dialog = Panel("对话", canvas, 0, -300, false).AddComponent<DialogSystem>();
            story.dialogSystem = dialog.gameObject;
            // The menu button waits on the story, and the slow-time button waits on the dialog.
            story.waitToShowObjList = new List<GameObject> { ui.menuButton };
            // "说话" loops by default; "登场" plays when the AnimTrig trigger is set.
            dialog.anim = Anim(Obj("对话人物", dialog.transform), "说话", State("说话", 1f, loop: true), State("登场", 1f, trigger: "AnimTrig"));
            dialog.textLabel = Text("对话文本", dialog.transform);
            // A text asset built from a literal, with its lines separated by \r\n.
            dialog.textFile = new TextAsset("很久很久以前，星空中住着守护草坪的星座们。\r\n动画触发\r\n僵尸们要来偷星光了！\r\n快用星座植物保卫草坪吧！") { name = "对话" };
            dialog.textSpeed = 0.02f;
            dialog.waitToShowObjList = new List<GameObject> { ui.slowTimeButton };
        }
        #endregion
    }
}
