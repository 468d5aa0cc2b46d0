/*
 * Checks plants, their bullets and their states inside real levels. Each test loads a scene and
 * places plants with Grow, given a column and a row, and zombies with Spawn, given a row and an x
 * position. It lets the game run, then asserts on HP, abnormal states, animator values and the
 * live bullet, light and card objects. Day, night and water levels are chosen for the rule under
 * test. Plants come from a pool, so one that dies and is grown again is the same object, reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules every plant shares.</summary>
public class PlantRuleTests : GameTest
{
    [Fact]
    public void AZombieEatsThePlantInFrontUntilItDiesThenWalksOn()
    {
        // The zombie one unit right of the nut bites it within 5 seconds without killing it. With
        // the nut's HP set to 60 it dies within 3, its cell and plantList drop it, and the zombie
        // then walks more than 0.2 units left.
        Load("冒险关卡4");
        var plant = Grow(PlantType.巨蟹坚果, 3, 2);
        var zombie = Spawn(ZombieType.普通僵尸, 2, Cell(3, 2).x + 1);
        Assert.True(Within(5, () => plant.currentHP < plant.maxHP));
        Assert.True(plant.currentHP > 0);
        float x = zombie.transform.position.x;

        plant.currentHP = 60;
        Assert.True(Within(3, () => !plant.gameObject.activeSelf));
        Assert.Null(CellManager.Instance.GetCellByPoint(3, 2).CurrentPlantOnCell);
        Assert.DoesNotContain(plant, PlantManager.Instance.plantList);
        Run("wait 3");
        Assert.True(zombie.transform.position.x < x - 0.2f);
        NoErrors();
    }

    [Fact]
    public void AbnormalStatesLastTheirTimeAndAFreezeEndsInSixteenSecondsOfCold()
    {
        // A hit makes the first sprite's material 0.25 redder for less than 0.2 seconds. A
        // 2-second freeze stops the animator and shows one IcicleEft. It then leaves 16 seconds of
        // cold at half speed before the normal state and speed 1 return.
        Load("冒险关卡4");
        var plant = Grow(PlantType.平方射手, 2, 2);
        var white = plant.srArray[0].material.color;
        plant.TakeDamage(10);
        Assert.Equal(white.r + 0.25f, plant.srArray[0].material.color.r, 3);
        Run("wait 0.2");
        Assert.Equal(white, plant.srArray[0].material.color);
        plant.TranslationToFreezeState(2);
        Assert.Equal(0, plant.anim.speed);
        Assert.Single(Live<IcicleEft>());
        Run("wait 2.1");
        Assert.Equal(AbnormalState.寒冷状态, plant.abnormalState);
        Assert.Equal(0.5f, plant.anim.speed);
        Assert.Empty(Live<IcicleEft>());
        Run("wait 16");
        Assert.Equal(AbnormalState.常态, plant.abnormalState);
        Assert.Equal(1, plant.anim.speed);

        // A tick a second takes 5 % of the current HP: 290, 276, 263.
        plant.TranslationToPoisoned(2.5f);
        Run("wait 1.05");
        Assert.Equal(276, plant.currentHP);
        Run("wait 1");
        Assert.Equal(263, plant.currentHP);
        Run("wait 1");
        Assert.Equal(AbnormalState.常态, plant.abnormalState);
        plant.TranslationToElectricShockState(1);
        Run("wait 1.1");
        Assert.Equal(AbnormalState.常态, plant.abnormalState);
    }

    [Fact]
    public void MushroomsSleepByDayAndShootAtNight()
    {
        // The same 小熊菇 sleeps and fires no spore in day level 4, but in night level 6 it is awake
        // and firing within 3 seconds.
        Load("冒险关卡4");
        var dayShroom = Grow(PlantType.小熊菇, 2, 2);
        Spawn(ZombieType.普通僵尸, 2, Cell(5, 2).x);
        Run("wait 3");
        Assert.True(dayShroom.isSleep);
        Assert.Empty(Live<SporeBullet>());

        Load("冒险关卡6");
        var nightShroom = Grow(PlantType.小熊菇, 2, 2);
        Spawn(ZombieType.普通僵尸, 2, Cell(5, 2).x);
        Assert.False(nightShroom.isSleep);
        Assert.True(Within(3, () => Live<SporeBullet>().Length > 0));
    }

    [Fact]
    public void TheLeaderArrowFollowsTheMarksmanAndHealingIsCapped()
    {
        // While the 神射手 two rows away stands, the 平方射手 is strengthened and carries one
        // StrengthenArrowhead, and shovelling the 神射手 removes both. 300 less 100 plus 60 is 260,
        // and a further 100 stops at the 300 cap.
        Load("冒险关卡4");
        var pea = Grow(PlantType.平方射手, 1, 1);
        var marksman = Grow(PlantType.神射手, 1, 3);
        Run("wait 0.1");
        Assert.True(pea.isStrengtherByLeader);
        Assert.Single(pea.GetComponentsInChildren<StrengthenArrowhead>());
        marksman.RemoveByShovel();
        Run("wait 0.1");
        Assert.False(pea.isStrengtherByLeader);
        Assert.Empty(pea.GetComponentsInChildren<StrengthenArrowhead>());

        pea.TakeDamage(100);
        pea.HealingHP(60);
        Assert.Equal(260, pea.currentHP);
        pea.HealingHP(100);
        Assert.Equal(300, pea.currentHP);
    }

    [Fact]
    public void PlantsInWaterFloatAndASquishedPlantLeavesAFlatBody()
    {
        // Over 2 seconds the water plant bobs by more than 0.02 yet stays within 0.051 of its
        // cell. A squished plant leaves plantList, but its body stays, flattened to a y scale of
        // 0.3, for less than 15.5 seconds.
        Load("冒险关卡21");
        var kelp = Grow(PlantType.猎犬水草, 1, 2);
        var heights = Enumerable.Range(0, 20).Select(_ => { Run("wait 0.1"); return kelp.transform.position.y - Cell(1, 2).y; }).ToList();
        Assert.True(heights.Max() - heights.Min() > 0.02f);
        Assert.All(heights, h => Assert.InRange(h, -0.051f, 0.051f));

        var pea = Grow(PlantType.平方射手, 2, 0);
        pea.DieBySquish();
        Assert.DoesNotContain(pea, PlantManager.Instance.plantList);
        var body = Live<PeaShooter>().Single();
        Assert.Equal(0.3f, body.transform.localScale.y, 2);
        Run("wait 15.5");
        Assert.Empty(Live<PeaShooter>());
    }

    [Fact]
    public void APlantBackFromThePoolComesBackFresh()
    {
        // Grown again at (4, 4) after dying, the plant is the same pooled object, back to 300 HP
        // and the normal state, on its new cell, and its old cell is empty.
        Load("冒险关卡4");
        var pea = Grow(PlantType.平方射手, 2, 2);
        pea.TakeDamage(200);
        pea.TranslationToColdState(10);
        pea.Die();
        var again = Grow(PlantType.平方射手, 4, 4);
        Assert.Same(pea, again);
        Assert.Equal(300, again.currentHP);
        Assert.Equal(AbnormalState.常态, again.abnormalState);
        Assert.Equal(4, again.currentCell.point.x);
        Assert.Null(CellManager.Instance.GetCellByPoint(2, 2).CurrentPlantOnCell);
    }
}

/// <summary>The shooting plants and their bullets.</summary>
public class ShooterTests : GameTest
{
    [Fact]
    public void ThePeaShooterFiresStarsAndNowAndThenADoubleGoldArrow()
    {
        // Bullets are counted only while within 0.45 of the shooter's column, where they have just
        // been fired. Stars carry 20 and arrows 40, and the 铁桶僵尸's helmet drops below 1100 within
        // 5 seconds.
        Load("冒险关卡4");
        Grow(PlantType.平方射手, 0, 2);
        var zombie = Spawn(ZombieType.铁桶僵尸, 2, 5);
        int stars = 0, arrows = 0;
        Assert.True(Within(16, () =>
        {
            stars += Live<BasicStarBullet>().Count(b => b.transform.position.x < Cell(0, 2).x + 0.45f);
            foreach (var a in Live<ArrowBullet>().Where(b => b.transform.position.x < Cell(0, 2).x + 0.45f))
            {
                Assert.Equal(40, a.attackValue);
                arrows++;
            }
            return arrows > 0;
        }));
        Assert.True(stars > 0);
        Assert.All(Live<BasicStarBullet>(), b => Assert.Equal(20, b.attackValue));
        Assert.True(Within(5, () => zombie.HelmetArmorHP < 1100));
        NoErrors();
    }

    [Fact]
    public void StarBulletsStopAtTheFirstZombieInTheirLane()
    {
        // All three zombies start at 270 HP. The front one takes the stars, while the one 0.5
        // behind it and the one in the next lane keep their 270.
        Load("冒险关卡4");
        Grow(PlantType.平方射手, 0, 2);
        var front = Spawn(ZombieType.普通僵尸, 2, 2);
        var back = Spawn(ZombieType.普通僵尸, 2, 2.5f);
        var otherLane = Spawn(ZombieType.普通僵尸, 3, 1);
        Assert.True(Within(5, () => front.currentHP < 270));
        Run("wait 3");
        Assert.Equal(270, back.currentHP);
        Assert.Equal(270, otherLane.currentHP);
    }

    [Fact]
    public void SnowStarsChillTheZombieTheyHit()
    {
        // The snow star puts the zombie into the cold state with its animator at half speed, and
        // also damages it.
        Load("冒险关卡4");
        Grow(PlantType.寒冰仙后, 0, 1);
        var zombie = Spawn(ZombieType.普通僵尸, 1, 3);
        Assert.True(Within(5, () => zombie.abnormalState == AbnormalState.寒冷状态));
        Assert.Equal(0.5f, zombie.anim.speed);
        Assert.True(zombie.currentHP < 270);
    }

    [Fact]
    public void TheMarksmanShootsItsOwnAndBothNeighbouringRows()
    {
        // One SagittariusSign appears with the 神射手, and zombies in rows 1, 2 and 3 are all hit
        // within 8 seconds.
        Load("冒险关卡4");
        Grow(PlantType.神射手, 0, 2);
        Assert.Single(Live<SagittariusSign>());
        var zombies = new[] { 1, 2, 3 }.Select(l => Spawn(ZombieType.普通僵尸, l, 1)).ToArray();
        Assert.True(Within(8, () => zombies.All(z => z.currentHP < 270)));
        NoErrors();
    }

    [Fact]
    public void CapricornSpikesPierceEveryZombieInTheLane()
    {
        // The spike passes through: the zombie at x 2, behind the one at x 1, is hit, and both
        // lose the same HP.
        Load("冒险关卡4");
        Grow(PlantType.摩羯仙人, 0, 2);
        var front = Spawn(ZombieType.普通僵尸, 2, 1);
        var back = Spawn(ZombieType.普通僵尸, 2, 2);
        Assert.True(Within(6, () => back.currentHP < 270));
        Assert.Equal(back.currentHP, front.currentHP);
    }

    [Fact]
    public void AriesShootsFiveWaysAtAZombieBehindAndDropsSmallLight()
    {
        Load("冒险关卡4");
        // The 白羊桃 at column 5 hits a zombie behind it at column 2. With produceTimer set to 0.1,
        // one light of 15 appears within 2 seconds.
        var aries = (AriesCarambola)Grow(PlantType.白羊桃, 5, 2);
        var behind = Spawn(ZombieType.普通僵尸, 2, Cell(2, 2).x);
        Assert.True(Within(5, () => behind.currentHP < 270));
        aries.produceTimer = 0.1f;
        Assert.True(Within(2, () => Live<Sun>().Length == 1));
        Assert.Equal(15, Live<Sun>()[0].sunPoint);
    }

    [Fact]
    public void TheSpaceAvocadoShootsThreeStarsOnLandHidesInWaterAndLungesWhenReached()
    {
        Load("冒险关卡21");
        var land = (SpaceAvocado)Grow(PlantType.空间鳄梨, 0, 0);
        var water = (SpaceAvocado)Grow(PlantType.空间鳄梨, 0, 2);
        Assert.False(land.isInwater);
        Assert.True(water.isInwater);
        Spawn(ZombieType.铁桶僵尸, 0, 5);
        Spawn(ZombieType.鸭子救生圈铁桶僵尸, 2, 5);
        Assert.True(Within(4, () => Live<StarBullet>().Length == 3));
        Assert.All(Live<StarBullet>(), b => Assert.Equal(0, b.lineNum));

        var close = Spawn(ZombieType.普通僵尸, 0, Cell(0, 0).x + 1.2f);
        Run("wait 0.1");
        Assert.DoesNotContain(land, PlantManager.Instance.plantList);
        Assert.True(Within(2, () => !close.gameObject.activeSelf || close.isDying));
        NoErrors();
    }

    [Fact]
    public void SporeShroomsReachThreeCellsAndTheDolphinShroomLivesInWater()
    {
        // The 海豚菇 is awake in the water of 冒险关卡26. No spore flies while the swimmer is at column
        // 5; it is hit only at column 3 or nearer, three cells from the shroom.
        Load("冒险关卡26");
        Assert.False(Grow(PlantType.海豚菇, 0, 2).isSleep);
        var far = Spawn(ZombieType.鸭子救生圈僵尸, 2, Cell(5, 2).x);
        Run("wait 2");
        Assert.Empty(Live<SporeBullet>());
        Assert.True(Within(20, () => far.currentHP < 270));
        Assert.True(far.currentCell.point.x <= 3);
    }

    [Fact]
    public void TwinCepheusShootsThreeWithAnEvenPlantCountAndTwoWithAnOddOne()
    {
        // shootNum follows the plant count. The 双发仙王 alone makes one plant, odd, giving 2 stars a
        // shot; with the 平方射手 there are two, even, giving 3.
        Load("冒险关卡4");
        var twin = (TwinCepheus)Grow(PlantType.双发仙王, 0, 0);
        Run("wait 0.1");
        Assert.Equal(2, twin.shootNum);
        var zombie = Spawn(ZombieType.普通僵尸, 0, Cell(7, 0).x);
        Assert.True(Within(2, () => Live<BasicStarBullet>().Length == 2));
        Assert.True(Within(3, () => zombie.currentHP < 270));

        Grow(PlantType.平方射手, 1, 4);
        Run("wait 0.1");
        Assert.Equal(3, twin.shootNum);
    }
}

/// <summary>The producing, defending, exploding, biting and changing plants.</summary>
public class PlantKindTests : GameTest
{
    [Fact]
    public void TheSunflowerProducesFillsItsGaugeAndPaysItBackOnDeath()
    {
        // The 水瓶葵 makes a 25 light within 13 seconds and counts it in sunProduced. Adding 100
        // brings that to 125, and dying pays it all back as 25, 50 and 50.
        Load("冒险关卡4");
        var sunflower = (Sunflower)Grow(PlantType.水瓶葵, 0, 0);
        Assert.True(Within(13, () => Live<Sun>().Length == 1));
        Assert.Equal(25, Live<Sun>()[0].sunPoint);
        Assert.Equal(25, sunflower.sunProduced);

        sunflower.AddSunProduced(100);
        int before = Live<Sun>().Length;
        sunflower.Die();
        var paid = Live<Sun>().Skip(before).Select(s => s.sunPoint).OrderBy(p => p).ToArray();
        Assert.Equal(new[] { 25, 50, 50 }, paid);
    }

    [Fact]
    public void TheCancerNutPinchesZombiesThatReachItUntilItIsWorn()
    {
        // A pinch takes 20 of the zombie's 270 HP. After 3000 damage the nut's attackValue is 0
        // and the zombie loses no more.
        Load("冒险关卡4");
        var nut = (CancerNut)Grow(PlantType.巨蟹坚果, 2, 2);
        var zombie = Spawn(ZombieType.普通僵尸, 2, Cell(2, 2).x + 1.2f);
        Assert.True(Within(6, () => zombie.currentHP < 270));
        Assert.Equal(20, 270 - zombie.currentHP);

        nut.TakeDamage(3000);
        Assert.Equal(0, nut.attackValue);
        int hp = zombie.currentHP;
        Run("wait 3");
        Assert.Equal(hp, zombie.currentHP);
    }

    [Fact]
    public void TheMineArmsThenExplodesOnceUnderTheFirstZombie()
    {
        Load("冒险关卡4");
        // Still not armed after 12 seconds, the mine goes off under the 铁桶僵尸 within 4 more. It
        // removes that zombie and itself, leaving one TurnIntoAshes and one DragonEft.
        var mine = (DracoMine)Grow(PlantType.天龙地雷, 2, 2);
        Run("wait 12");
        Assert.False(mine.isReady);
        var zombie = Spawn(ZombieType.铁桶僵尸, 2, Cell(2, 2).x + 1.2f);
        Assert.True(zombie.gameObject.activeSelf);

        Assert.True(Within(4, () => !zombie.gameObject.activeSelf));
        Run("wait 0.5");
        Assert.DoesNotContain(mine, PlantManager.Instance.plantList);
        Assert.Single(Live<TurnIntoAshes>());
        Assert.Single(Live<DragonEft>());
    }

    [Fact]
    public void TheLeoFlowerSwallowsUpToThreeChewsAndBitesAgain()
    {
        Load("冒险关卡4");
        // Of four zombies in reach, three are swallowed within 2 seconds and the flower starts
        // chewing. After 41.5 seconds chewing is over, and a new zombie is swallowed within 2.
        var leo = (LeoFlower)Grow(PlantType.狮子花, 2, 2);
        var eaten = Enumerable.Range(0, 4).Select(i => Spawn(ZombieType.普通僵尸, 2, Cell(2, 2).x + 0.6f + 0.1f * i)).ToArray();
        Assert.True(Within(2, () => eaten.Count(z => !z.gameObject.activeSelf) == 3));
        Assert.True(leo.anim.GetBool("IsEnterChew"));
        // The zombie left uneaten is killed so that only the next spawned one can be bitten.
        eaten.Single(z => z.gameObject.activeSelf).Die();

        Run("wait 41.5");
        Assert.False(leo.anim.GetBool("IsEnterChew"));
        var next = Spawn(ZombieType.普通僵尸, 2, Cell(2, 2).x + 1);
        Assert.True(Within(2, () => !next.gameObject.activeSelf));
    }

    [Fact]
    public void LibraWoodIgnitesStarsCountsThemAndBurstsIntoPinkStarsOnDeath()
    {
        // A 平方射手 star through the 天秤树桩 becomes a FireStarBullet of 40, twice a plain star's 20,
        // listed in fireStarBulletList, and transStarBulletNum counts 1. On the wood's death one
        // PinkStarBullet appears.
        Load("冒险关卡4");
        Grow(PlantType.平方射手, 0, 2);
        var wood = (LibraWood)Grow(PlantType.天秤树桩, 2, 2);
        Spawn(ZombieType.铁桶僵尸, 2, 5);
        Assert.True(Within(6, () => Live<FireStarBullet>().Length > 0));
        Assert.Equal(40, Live<FireStarBullet>()[0].attackValue);
        Assert.Contains(Live<FireStarBullet>()[0], BulletManager.Instance.fireStarBulletList);
        Assert.Equal(1, wood.transStarBulletNum);

        wood.Die();
        Assert.True(Within(1, () => Live<PinkStarBullet>().Length == 1));
        NoErrors();
    }

    [Fact]
    public void TheBootesShroomGivesLightAndWhenGrownAMushroomCard()
    {
        // By day the 牧夫菇 sleeps yet still makes a light of 15; in night level 6 it makes none in
        // 13 seconds. With growUpTimer forced it grows up, drops a 25 light and places one
        // mushroom card under CardUIManager.
        Load("冒险关卡4");
        var sleeping = (BootesShroom)Grow(PlantType.牧夫菇, 0, 0);
        Assert.True(sleeping.isSleep);
        Assert.True(Within(13, () => Live<Sun>().Length == 1));
        Assert.Equal(15, Live<Sun>()[0].sunPoint);

        Load("冒险关卡6");
        var shroom = (BootesShroom)Grow(PlantType.牧夫菇, 0, 0);
        Run("wait 13");
        Assert.Empty(Live<Sun>());
        shroom.growUpTimer = 0.1f;
        Run("wait 0.5");
        Assert.True(shroom.isGrowUp);
        Assert.Contains(Live<Sun>(), s => s.sunPoint == 25);
        var card = Live<Card>().Single(c => c.transform.parent == CardUIManager.Instance.transform);
        Assert.Contains(card.plantType, new[] { PlantType.小熊菇, PlantType.牧夫菇, PlantType.海豚菇 });
    }

    [Fact]
    public void TheKelpDragsASwimmerUnderAndItsBulletTakesTheLeftmostOne()
    {
        // The swimmer next to the 猎犬水草 is dying within 0.5 seconds while the plant is invincible.
        // The plant is gone within 3, and the swimmer in row 3 at column 6 is also removed.
        Load("冒险关卡21");
        var kelp = Grow(PlantType.猎犬水草, 1, 2);
        var swimmer = Spawn(ZombieType.鸭子救生圈僵尸, 2, Cell(1, 2).x + 1);
        var other = Spawn(ZombieType.鸭子救生圈僵尸, 3, Cell(6, 3).x);
        Run("wait 0.5");
        Assert.True(swimmer.isDying);
        Assert.True(kelp.isInvincible);
        Assert.True(Within(3, () => !kelp.gameObject.activeSelf));
        Assert.True(Within(3, () => !other.gameObject.activeSelf));
        Assert.False(swimmer.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void TheSpikeweedHurtsZombiesOverItAndPuncturesThePerishCar()
    {
        // A zombie over the spikes loses 20 or 40 within 2 seconds, one or two hits. The 湮滅车僵尸
        // crushes the spikes, plays 爆胎 and then does not move for 2 seconds.
        Load("冒险关卡4");
        var spike = Grow(PlantType.小犬地刺, 2, 2);
        var zombie = Spawn(ZombieType.普通僵尸, 2, Cell(2, 2).x + 1);
        Assert.True(Within(2, () => zombie.currentHP < 270));
        Assert.Contains(270 - zombie.currentHP, new[] { 20, 40 });
        zombie.Die();

        var car = Spawn(ZombieType.湮滅车僵尸, 2, Cell(2, 2).x + 1.5f);
        Assert.True(Within(5, () => !spike.gameObject.activeSelf));
        Assert.Equal("爆胎", car.anim.CurrentStateName);
        float x = car.transform.position.x;
        Run("wait 2");
        Assert.Equal(x, car.transform.position.x, 2);
    }

    [Fact]
    public void TheScutumTallNutsShieldTakesDamageFirstAndItStealsAZombiesShield()
    {
        Load("冒险关卡4");
        var nut = (ScutumTallNut)Grow(PlantType.盾牌高坚, 1, 2);
        // All 1000 damage lands on the shield, left at 3000, while the body stays at 8000. When
        // the 铁栅门僵尸 comes near, the nut mounts a shield and the zombie loses its own, with the
        // screen door hidden.
        nut.TakeDamage(1000);
        Assert.Equal(3000, nut.shieldCurrentHP);
        Assert.Equal(8000, nut.currentHP);

        var door = (ScreenDoorZombie)Spawn(ZombieType.铁栅门僵尸, 2, Cell(1, 2).x + 2.3f);
        Assert.True(Within(2, () => nut.isMountShield));
        Assert.False(door.isHaveShieldArmor);
        Assert.False(door.screenDoor.gameObject.activeSelf);
    }

    [Fact]
    public void BoxesTurnIntoAPlantOfTheirList()
    {
        Load("冒险关卡4");
        Grow(PlantType.随机盒子, 1, 1);
        Grow(PlantType.黄道盒子, 2, 2);
        // After 1.6 seconds the 随机盒子 has become a plant from allPlantList and the 黄道盒子 one from
        // allZodiacPlantList, and still two plants stand.
        Run("wait 1.6");
        var randomPlant = CellManager.Instance.GetCellByPoint(1, 1).CurrentPlantOnCell;
        var zodiacPlant = CellManager.Instance.GetCellByPoint(2, 2).CurrentPlantOnCell;
        Assert.Contains(GameManager.Instance.PlantConf.allPlantList, p => p.plantType == randomPlant.plantType);
        Assert.Contains(GameManager.Instance.PlantConf.allZodiacPlantList, p => p.plantType == zodiacPlant.plantType);
        Assert.Equal(2, PlantManager.Instance.plantList.Count);
    }

    [Fact]
    public void TheRainbowImitatorBecomesAPlantOrAZombie()
    {
        Load("冒险关卡4");
        for (int i = 0; i < 5; i++) Grow(PlantType.彩虹模仿者, i, i);
        Run("wait 1.6");
        // Five imitators become five plants and zombies in all, with no imitator left.
        int plants = PlantManager.Instance.plantList.Count, zombies = ZombieManager.Instance.zombieList.Count(z => z != null);
        Assert.Equal(5, plants + zombies);
        Assert.DoesNotContain(PlantManager.Instance.plantList, p => p is RainbowImitator);
        NoErrors();
    }

    [Fact]
    public void TheMoonAquariusFillsSunflowersProducesMoonlightAndFiresItsCrystalAtTen()
    {
        Load("冒险关卡4");
        var sunflower = (Sunflower)Grow(PlantType.水瓶葵, 0, 0);
        // With a 水瓶葵 on the field, the 月灵水瓶 adds 50 to its sunProduced and shows one AquariusSign.
        // Within 13 seconds it makes a 20 light and one moonlight, and a 50 light also lies on the
        // field. Adding 9 makes 10, and at ten it fires one MoonElfBullet at the 铁桶僵尸, with its
        // count back to 0.
        var moon = (MoonAquarius)Grow(PlantType.月灵水瓶, 0, 2);
        Assert.Single(Live<AquariusSign>());
        Assert.Equal(50, sunflower.sunProduced);
        Assert.True(Within(13, () => moon.moonlightProduced == 1));
        Assert.Contains(Live<Sun>(), s => s.sunPoint == 20);
        Assert.Contains(Live<Sun>(), s => s.sunPoint == 50);

        moon.AddMoonlight(9);
        Spawn(ZombieType.铁桶僵尸, 2, 3);
        Assert.True(Within(3, () => Live<MoonElfBullet>().Length == 1));
        Assert.Equal(0, moon.moonlightProduced);
    }
}

/// <summary>What the bullets do to the zombie they hit, fired as the plants fire them.</summary>
public class BulletTests : GameTest
{
    /// <summary>
    /// Takes the bullet from the pool without any plant; the Init call after it starts the bullet.
    /// </summary>
    private static T Fire<T>(GameObject prefab) where T : Bullet => PoolManager.Instance.GetObj(prefab).GetComponent<T>();

    [Fact]
    public void PoisonedSporesPoisonFireStarsBurnAndRamHornsBounceOn()
    {
        // A poisoned spore puts its zombie into 中毒状态. A fire star hitting a cold zombie sets 烧伤状态,
        // takes 40 from 270 for 230, and leaves fireStarBulletList. A ram horn hits the zombie in
        // row 3 and then the one in row 4 at x 2.5.
        Load("冒险关卡4");
        var conf = GameManager.Instance.BulletConf;
        var poisoned = Spawn(ZombieType.普通僵尸, 0, 2);
        Fire<PoisonedSporeBullet>(conf.poisonedSporeBullet).InitSporeBullet(20, new Vector3(0, Cell(0, 0).y + 0.3f), 5, Vector3.right, true, 0);
        Assert.True(Within(1, () => poisoned.abnormalState == AbnormalState.中毒状态));

        var burnt = Spawn(ZombieType.普通僵尸, 1, 2);
        burnt.TranslationToColdState(10);
        Fire<FireStarBullet>(conf.fireStarBullet).InitStarBullet(40, new Vector3(0, Cell(0, 1).y + 0.3f), new Vector2(5, 0), true, 1, Cell(0, 1).y);
        Assert.True(Within(1, () => burnt.abnormalState == AbnormalState.烧伤状态));
        Assert.Equal(230, burnt.currentHP);
        Assert.Empty(BulletManager.Instance.fireStarBulletList);

        var first = Spawn(ZombieType.普通僵尸, 3, 2);
        var second = Spawn(ZombieType.普通僵尸, 4, 2.5f);
        Fire<RamHornBullet>(conf.ramHornBullet).InitCatapultBullet(20, new Vector3(0, Cell(0, 3).y + 0.3f), 6, Vector3.right);
        Assert.True(Within(1, () => first.currentHP < 270));
        Assert.True(Within(1, () => second.currentHP < 270));
        NoErrors();
    }
}
