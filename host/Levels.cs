// The start (host/): does the engine's part for this game. This file: one row of level data per level scene, in build order.
using System.Collections.Generic;

namespace Host
{
    /// <summary>The inspector values that make one level scene different from another.</summary>
    internal sealed class Level
    {
        /// <summary>
        /// The name the level's scene is registered and loaded under.
        /// </summary>
        public string scene;
        public int levelNum;
        public LevelModeType mode = LevelModeType.冒险模式;
        public LevelType type = LevelType.正常游戏;
        public LevelExpandType expand = LevelExpandType.纯游戏;
        public LevelZombieType body = LevelZombieType.正常僵尸体型;
        public bool day = true;
        public bool water;
        public bool fog;
        public int unlockCardOrder;
        /// <summary>
        /// Copied to LVManager.levelBgmNum. Adventure levels use 2 by day and 3 by night,
        /// challenges use 4 and time-passes levels use 5.
        /// </summary>
        public int bgm = 2;
        /// <summary>
        /// Copied to the roll-turf UI's index. Only the first three adventures set it, to 0, 1 and
        /// 2.
        /// </summary>
        public int roll;
        /// <summary>
        /// The starting sunPoint given to SunManager.
        /// </summary>
        public int sun = 150;
        public ZombieType[] zombies;
        /// <summary>
        /// One entry per wave, since BuildLevel sets ZombieManager.wave to its length. The default
        /// therefore gives 4 waves.
        /// </summary>
        public int[] weights = { 2, 3, 4, 6 };
        /// <summary>
        /// Handed to ZombieManager.bigWaveNum as the same array, not a copy.
        /// </summary>
        public int[] bigWaves = { 3 };
        /// <summary>
        /// Empty unless the level type is conveyor, seed rain or locked cards; only those types
        /// read it.
        /// </summary>
        public PlantType[] cards = new PlantType[0];
    }

    internal static class Levels
    {
        /// <summary>
        /// Turns a params list into an array, so the level table stays short.
        /// </summary>
        private static ZombieType[] Z(params ZombieType[] zombies) => zombies;

        /// <summary>
        /// The scene is named "冒险关卡" followed by num, and bgm follows day: 2 by day, 3 by night.
        /// unlock goes to unlockCardOrder and may repeat; levels 3 and 4 both use 3.
        /// </summary>
        private static Level Adventure(int num, int unlock, ZombieType[] zombies, bool day = true, bool water = false, bool fog = false)
            => new Level { scene = "冒险关卡" + num, levelNum = num, unlockCardOrder = unlock, zombies = zombies, day = day, water = water, fog = fog, bgm = day ? 2 : 3 };

        /// <summary>Adventure levels 1..30 (consecutive, as "next level" loads the next build index), then the challenge levels 0..8.</summary>
        public static List<Level> Adventures()
        {
            // Constant aliases that keep the table rows short.
            const ZombieType 普通 = ZombieType.普通僵尸, 路障 = ZombieType.路障僵尸, 铁桶 = ZombieType.铁桶僵尸, 铁栅门 = ZombieType.铁栅门僵尸,
                撑杆 = ZombieType.撑杆跳僵尸, 寻星者 = ZombieType.寻星者僵尸, 橄榄球 = ZombieType.橄榄球僵尸, 蓝橄球 = ZombieType.蓝橄球僵尸,
                舞王 = ZombieType.舞王僵尸, 鸭子 = ZombieType.鸭子救生圈僵尸, 鸭子路障 = ZombieType.鸭子救生圈路障僵尸, 鸭子铁桶 = ZombieType.鸭子救生圈铁桶僵尸,
                潜水 = ZombieType.潜水僵尸, 湮滅车 = ZombieType.湮滅车僵尸, 湮滅 = ZombieType.湮滅僵尸, 小学生 = ZombieType.小学生僵尸,
                海豚骑士 = ZombieType.海豚骑士僵尸;
            // List index is level number minus one, so list[4] is level 5 and list[19] is level
            // 20.
            var list = new List<Level>
            {
                Adventure(1, 1, Z(普通)), Adventure(2, 2, Z(普通, 路障)), Adventure(3, 3, Z(普通, 路障)),
                Adventure(4, 3, Z(普通, 路障, 撑杆)), Adventure(5, 4, Z(普通, 路障, 铁桶)),
                Adventure(6, 5, Z(普通, 路障, 铁栅门), day: false), Adventure(7, 6, Z(普通, 寻星者, 路障), day: false),
                Adventure(8, 7, Z(普通, 寻星者, 铁栅门, 橄榄球), day: false), Adventure(9, 7, Z(路障, 铁桶, 橄榄球, 撑杆), day: false),
                Adventure(10, 8, Z(普通, 路障, 橄榄球), day: false),
                Adventure(11, 9, Z(普通, 路障, 撑杆, 小学生)), Adventure(12, 10, Z(普通, 小学生, 铁桶)), Adventure(13, 11, Z(普通, 舞王, 路障)),
                Adventure(14, 11, Z(舞王, 小学生, 撑杆)), Adventure(15, 12, Z(普通, 路障, 铁桶)),
                Adventure(16, 13, Z(寻星者, 蓝橄球, 普通), day: false), Adventure(17, 14, Z(湮滅, 普通, 路障), day: false),
                Adventure(18, 15, Z(湮滅车, 普通), day: false), Adventure(19, 15, Z(湮滅, 湮滅车, 蓝橄球), day: false),
                Adventure(20, 16, Z(普通, 路障, 铁桶), day: false),
                Adventure(21, 17, Z(普通, 鸭子, 鸭子路障), water: true), Adventure(22, 18, Z(普通, 路障, 潜水), water: true),
                Adventure(23, 19, Z(普通, 海豚骑士, 鸭子铁桶), water: true), Adventure(24, 19, Z(潜水, 海豚骑士, 铁桶), water: true),
                Adventure(25, 20, Z(橄榄球, 潜水, 鸭子), water: true),
                Adventure(26, 21, Z(普通, 路障, 潜水), day: false, water: true, fog: true), Adventure(27, 22, Z(海豚骑士, 铁桶), day: false, water: true, fog: true),
                Adventure(28, 23, Z(寻星者, 鸭子路障), day: false, water: true, fog: true), Adventure(29, 23, Z(小学生, 潜水), day: false, water: true, fog: true),
                Adventure(30, 24, Z(舞王, 海豚骑士, 铁桶), day: false, water: true, fog: true),
            };
            // The first three roll out their turf after the story and the dialog.
            for (int i = 0; i < 3; i++)
            {
                // These three also get a story, because BuildLevel adds it whenever expand is not
                // 纯游戏.
                list[i].expand = LevelExpandType.包含卷草皮;
                list[i].roll = i;
                // Four waves totalling 8 weight, against 15 for the default { 2, 3, 4, 6 }.
                list[i].weights = new[] { 1, 2, 2, 3 };
            }
            // Levels 5, 10, 15 and 20 (indices 4, 9, 14 and 19) switch type and deal the fixed
            // cards listed beside them.
            list[4].type = LevelType.传送带游戏;
            list[4].cards = new[] { PlantType.巨蟹坚果保龄球, PlantType.爆炸坚果保龄球 };
            list[9].type = LevelType.传送带游戏;
            list[9].cards = new[] { PlantType.平方射手, PlantType.寒冰仙后, PlantType.巨蟹坚果, PlantType.天秤树桩 };
            list[14].type = LevelType.种子雨游戏;
            list[14].cards = new[] { PlantType.平方射手, PlantType.水瓶葵, PlantType.巨蟹坚果, PlantType.寒冰仙后 };
            list[19].type = LevelType.锁定卡片游戏;
            list[19].cards = new[] { PlantType.平方射手, PlantType.水瓶葵, PlantType.巨蟹坚果, PlantType.寒冰仙后, PlantType.狮子花, PlantType.天秤树桩 };
            return list;
        }

        /// <summary>
        /// Each entry sets only what differs; the rest comes from Level's defaults, such as day, no
        /// water and 150 sun.
        /// </summary>
        public static List<Level> Challenges()
        {
            var list = new List<Level>
            {
                new Level { zombies = new[] { ZombieType.普通僵尸, ZombieType.路障僵尸, ZombieType.铁桶僵尸 } },
                new Level { type = LevelType.传送带游戏, cards = new[] { PlantType.平方射手, PlantType.寒冰仙后, PlantType.天秤树桩, PlantType.巨蟹坚果 }, zombies = new[] { ZombieType.路障僵尸, ZombieType.铁桶僵尸, ZombieType.铁栅门僵尸 } },
                new Level { type = LevelType.种子雨游戏, cards = new[] { PlantType.平方射手, PlantType.巨蟹坚果, PlantType.小犬地刺 }, zombies = new[] { ZombieType.普通僵尸, ZombieType.撑杆跳僵尸, ZombieType.橄榄球僵尸 } },
                new Level { body = LevelZombieType.缩小僵尸体型, zombies = new[] { ZombieType.普通僵尸, ZombieType.路障僵尸, ZombieType.铁桶僵尸, ZombieType.橄榄球僵尸 } },
                new Level { type = LevelType.锁定卡片游戏, day = false, cards = new[] { PlantType.平方射手, PlantType.小熊菇, PlantType.巨蟹坚果, PlantType.狮子花 }, zombies = new[] { ZombieType.普通僵尸, ZombieType.寻星者僵尸, ZombieType.小学生僵尸 } },
                new Level { day = false, water = true, fog = true, zombies = new[] { ZombieType.普通僵尸, ZombieType.潜水僵尸, ZombieType.鸭子救生圈僵尸 } },
                new Level { water = true, zombies = new[] { ZombieType.海豚骑士僵尸, ZombieType.鸭子救生圈铁桶僵尸, ZombieType.普通僵尸 } },
                new Level { day = false, zombies = new[] { ZombieType.舞王僵尸, ZombieType.湮滅僵尸, ZombieType.湮滅车僵尸 } },
                new Level { type = LevelType.传送带游戏, cards = new[] { PlantType.巨蟹坚果保龄球, PlantType.爆炸坚果保龄球 }, zombies = new[] { ZombieType.普通僵尸, ZombieType.路障僵尸, ZombieType.铁桶僵尸, ZombieType.铁栅门僵尸 } },
            };
            // Scene names are 1-based ("挑战关卡1" to "挑战关卡9") while levelNum is 0-based (0 to 8).
            for (int i = 0; i < list.Count; i++)
            {
                list[i].scene = "挑战关卡" + (i + 1);
                list[i].levelNum = i;
                list[i].mode = LevelModeType.挑战模式;
                list[i].bgm = 4;
            }
            return list;
        }

        /// <summary>Time-passes levels deal their cards and add three strong zombie kinds of their own.</summary>
        public static Level TimePasses(string scene, bool day) => new Level
        {
            scene = scene, mode = LevelModeType.迷你游戏, type = LevelType.斗转星移游戏, day = day, bgm = 5,
            zombies = new[] { ZombieType.普通僵尸 }, weights = new[] { 3, 4, 6, 8 },
        };

        /// <summary>The test scene: a foggy night pool.</summary>
        public static Level TestScene() => new Level
        {
            scene = "Adventure4_1Scene", levelNum = 31, day = false, water = true, fog = true, unlockCardOrder = 24, bgm = 3,
            zombies = new[] { ZombieType.普通僵尸, ZombieType.潜水僵尸, ZombieType.海豚骑士僵尸 },
        };
    }
}
