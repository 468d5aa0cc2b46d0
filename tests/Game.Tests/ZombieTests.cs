/*
 * Checks zombie behaviour in three groups: rules every zombie shares, land walkers with armour and
 * obstacles, and the special and water zombies. Tests load a level, place zombies with Spawn(type,
 * row, x), hurt them directly through TakeDamage or Die, and poll with Within. Zombies walk toward
 * smaller x, so distance walked is the start x minus the current x. 270 is the unhurt health of
 * the basic type.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules every zombie shares.</summary>
public class ZombieRuleTests : GameTest
{
    [Fact]
    public void ZombiesWalkStopAndGo()
    {
        Load("冒险关卡4");
        var zombie = Spawn(ZombieType.普通僵尸, 2, 4);
        // Twenty-four samples of 0.1 seconds each cover 2.4 seconds, and every entry is how far
        // the zombie moved left in that tenth.
        var steps = Enumerable.Range(0, 24).Select(_ =>
        {
            float x = zombie.transform.position.x;
            Run("wait 0.1");
            return x - zombie.transform.position.x;
        }).ToList();
        // Some steps move more than 0.03 and some exactly 0, so the walk pauses and resumes. None
        // is negative, so the zombie never steps back.
        Assert.Contains(steps, s => s > 0.03f);
        Assert.Contains(steps, s => s == 0);
        Assert.All(steps, s => Assert.True(s >= 0));
    }

    [Fact]
    public void DamageTakesTheHandThenTheHeadAndTheBodyFalls()
    {
        Load("冒险关卡4");
        var zombie = (BasicZombie)Spawn(ZombieType.普通僵尸, 2, 4);
        // 100 damage takes the front hand and drops one part but leaves the head. 80 more, 180 in
        // all, takes the head as a second part. The body then dies within three seconds, plays its
        // death state, is deactivated and leaves the zombie list.
        zombie.TakeDamage(100);
        Assert.False(zombie.frontHand.activeSelf);
        Assert.True(zombie.headPart[0].activeSelf);
        Assert.Single(Live<ZombiePart>());
        zombie.TakeDamage(80);
        Assert.False(zombie.headPart[0].activeSelf);
        Assert.Equal(2, Live<ZombiePart>().Length);
        Assert.True(Within(3, () => zombie.isDying));
        Assert.Equal("死亡", zombie.anim.CurrentStateName);
        Assert.True(Within(1, () => !zombie.gameObject.activeSelf));
        Assert.DoesNotContain(zombie, ZombieManager.Instance.zombieList);
    }

    [Fact]
    public void ACharmedZombieTurnsAroundFightsOldFriendsAndLeavesTheMap()
    {
        Load("冒险关卡4");
        var charmed = Spawn(ZombieType.普通僵尸, 2, 0);
        // The enemy stands 0.8 to the right of the charmed zombie, so after turning round the
        // charmed one meets it at once, and both lose health.
        var enemy = Spawn(ZombieType.普通僵尸, 2, 0.8f);
        charmed.TranslationToCharmState();
        Assert.Contains(charmed, ZombieManager.Instance.charmZombieList);
        Assert.DoesNotContain(charmed, ZombieManager.Instance.zombieList);
        Assert.True(Within(3, () => enemy.currentHP < 270 && charmed.currentHP < 270));

        enemy.Die();
        // With no enemy left, the charmed zombie leaves the map within 40 seconds and the charm
        // list is emptied.
        Assert.True(Within(40, () => !charmed.gameObject.activeSelf));
        Assert.Empty(ZombieManager.Instance.charmZombieList);

        var perish = Spawn(ZombieType.湮滅僵尸, 1, 2);
        // This type refuses the charm, and isBeCharm stays false.
        perish.TranslationToCharmState();
        Assert.False(perish.isBeCharm);
    }

    [Fact]
    public void ColdHalvesTheWalkAndAFreezeStopsIt()
    {
        Load("冒险关卡4");
        var cold = Spawn(ZombieType.普通僵尸, 1, 4);
        var normal = Spawn(ZombieType.普通僵尸, 3, 4);
        var frozen = Spawn(ZombieType.普通僵尸, 2, 4);
        cold.TranslationToColdState(20);
        frozen.TranslationToFreezeState(5);
        // After 4.8 seconds, inside the five-second freeze, the frozen zombie is still at x = 4 to
        // three decimals. The cold zombie has walked half the normal one's distance; for example,
        // 0.6 for the normal zombie means about 0.3 for the cold one.
        Run("wait 4.8");
        Assert.Equal(4, frozen.transform.position.x, 3);
        Assert.Equal((4 - normal.transform.position.x) / 2, 4 - cold.transform.position.x, 1);
    }

    [Fact]
    public void SmallBodyLevelsHaveHalfHealthZombiesThatDropNoParts()
    {
        Load("挑战关卡4");
        var zombie = (ConeheadZombie)Spawn(ZombieType.路障僵尸, 2, 4);
        // In this challenge level the zombie has 135 health, half of 270, has a cone of 185 and is
        // drawn at 0.6 scale. 190 damage is more than the cone's 185 and breaks it, yet no part
        // falls.
        Assert.Equal(135, zombie.currentHP);
        Assert.Equal(185, zombie.conehead.currentArmorHP);
        Assert.Equal(0.6f, zombie.anim.transform.localScale.x, 2);
        zombie.TakeDamage(190);
        Assert.False(zombie.conehead.gameObject.activeSelf);
        Assert.Empty(Live<ZombiePart>());
    }
}

/// <summary>The walking zombies of the land and their armour and obstacles.</summary>
public class LandZombieTests : GameTest
{
    private static float Walked(Zombie z, float seconds)
    {
        float x = z.transform.position.x;
        // Invariant formatting keeps the decimal point a dot whatever the culture, so a command
        // such as "wait 4.8" is never written with a comma.
        Run(FormattableString.Invariant($"wait {seconds}"));
        return x - z.transform.position.x;
    }

    [Fact]
    public void TheFlagZombieWalksAFifthFaster()
    {
        Load("冒险关卡4");
        var flag = Spawn(ZombieType.旗帜僵尸, 1, 4);
        var basic = Spawn(ZombieType.普通僵尸, 3, 4);
        // Both zombies walk for the same 4.8 seconds, so the ratio of their distances is the speed
        // ratio, expected near 1.2. The animation speed staying near 1 shows the extra speed is
        // not from faster animation.
        float ratio = Walked(flag, 4.8f) / (4 - basic.transform.position.x);
        Assert.InRange(ratio, 1.1f, 1.35f);
        Assert.InRange(flag.defaultAnimSpeed, 0.95f, 1.05f);
    }

    [Fact]
    public void HelmetsTakeTheHitsFirstWearThroughAndFall()
    {
        Load("冒险关卡4");
        var cone = (ConeheadZombie)Spawn(ZombieType.路障僵尸, 1, 4);
        var bucket = (BucketheadZombie)Spawn(ZombieType.铁桶僵尸, 3, 4);
        Assert.Equal(BulletHitSfxType.铁质打击音效, bucket.bulletHitSfxType);
        // 200 damage leaves health at 270 and shows the half-worn cone. A second 200 breaks it and
        // health falls to 240, so the cone held 370 and the other 30 of the 400 passed to the
        // body.
        cone.TakeDamage(200);
        Assert.Equal(270, cone.currentHP);
        Assert.Same(cone.conehead.halfArmorSprite, cone.conehead.sr.sprite);
        cone.TakeDamage(200);
        Assert.False(cone.conehead.gameObject.activeSelf);
        Assert.Equal(240, cone.currentHP);
        Assert.Equal(BulletHitSfxType.基础打击音效, cone.bulletHitSfxType);
        Assert.Single(Live<ZombiePart>());

        // 800 damage only wears the bucket to its last sprite, and the body is still unhurt.
        bucket.TakeDamage(800);
        Assert.Same(bucket.buckethead.littleArmorSprite, bucket.buckethead.sr.sprite);
        Assert.Equal(270, bucket.currentHP);
    }

    [Fact]
    public void BulletsHitTheScreenDoorUntilItFalls()
    {
        Load("冒险关卡4");
        // The shooter at column 0 faces a door zombie at x = 1, so its bullets strike the door's
        // 1100 armour and leave health at 270.
        Grow(PlantType.平方射手, 0, 2);
        var door = (ScreenDoorZombie)Spawn(ZombieType.铁栅门僵尸, 2, 1);
        Assert.True(Within(5, () => door.screenDoor.currentArmorHP < 1100));
        Assert.Equal(270, door.currentHP);

        // Once the door's 1100 is used up, the zombie loses its shield flag, the door and its
        // animator bool, and shows its front hand again.
        door.screenDoor.TakeDamage(1100);
        Run("wait 0.1");
        Assert.False(door.isHaveShieldArmor);
        Assert.False(door.screenDoor.gameObject.activeSelf);
        Assert.False(door.anim.GetBool("IsHaveScreenDoor"));
        Assert.True(door.frontHand.activeSelf);
    }

    [Fact]
    public void ThePoleVaulterJumpsTheFirstPlantAndLeavesItsPoleWhichBouncesAZombie()
    {
        Load("冒险关卡4");
        var pea = Grow(PlantType.平方射手, 3, 2);
        // The vaulter starts two columns past the shooter at column 3. It jumps, is invincible in
        // the air, and lands about 0.8 left of the plant's cell with the plant unharmed.
        var vaulter = (PoleVaultingZombie)Spawn(ZombieType.撑杆跳僵尸, 2, Cell(5, 2).x);
        Assert.True(Within(8, () => vaulter.isJumping));
        Assert.True(vaulter.isInvincible);
        Assert.True(Within(2, () => !vaulter.isHavePole));
        Assert.Equal(Cell(3, 2).x - 0.8f, vaulter.transform.position.x, 1);
        Assert.True(pea.gameObject.activeSelf);
        var pole = Live<PoleInSoil>().Single();
        Assert.Contains(pole, ToolManager.Instance.zombieObstacleList);

        vaulter.Die();
        // A zombie spawned half a cell right of the pole walks into it. Within 0.6 seconds it is
        // thrown more than 3 to the right and hurt, and the pole leaves the obstacle list.
        var bounced = Spawn(ZombieType.普通僵尸, 2, pole.transform.position.x + 0.5f);
        Assert.True(Within(2, () => !pole.gameObject.activeSelf));
        Run("wait 0.6");
        Assert.True(bounced.transform.position.x > pole.transform.position.x + 3);
        Assert.True(bounced.currentHP < 270);
        Assert.DoesNotContain(pole, ToolManager.Instance.zombieObstacleList);
    }

    [Fact]
    public void ANutThatCannotBeJumpedLeavesTheVaulterDizzyAndPoleless()
    {
        Load("冒险关卡4");
        Grow(PlantType.盾牌高坚, 3, 2);
        var vaulter = (PoleVaultingZombie)Spawn(ZombieType.撑杆跳僵尸, 2, Cell(5, 2).x);
        // The vaulter loses its pole but stays right of the plant's cell and leaves no pole in the
        // soil.
        Assert.True(Within(10, () => !vaulter.isHavePole));
        Assert.True(vaulter.transform.position.x > Cell(3, 2).x);
        Assert.Empty(Live<PoleInSoil>());
    }

    [Fact]
    public void TheStarSeekerRagesWhenItsNewspaperBreaksAndDropsABagOfLight()
    {
        Load("冒险关卡4");
        var seeker = (StarSeekerZombie)Spawn(ZombieType.寻星者僵尸, 2, 2);
        // 150 damage breaks the newspaper. The zombie first stands still for half a second, then
        // has an attack of 100 and covers more than 0.8 in one second.
        seeker.newspaper.TakeDamage(150);
        Run("wait 0.1");
        Assert.False(seeker.isHaveShieldArmor);
        Assert.Equal(0, Walked(seeker, 0.5f));
        Run("wait 0.6");
        Assert.Equal(100, seeker.attackValue);
        Assert.True(Walked(seeker, 1) > 0.8f);

        seeker.Die();
        var bag = Live<StarLightBag>().Single();
        // Breaking the bag that the zombie drops on death gives a sun worth 50 and takes the bag
        // off the obstacle list.
        bag.TakeDamage(300);
        Assert.Contains(Live<Sun>(), s => s.sunPoint == 50);
        Assert.DoesNotContain(bag, ToolManager.Instance.zombieObstacleList);
    }

    [Fact]
    public void FootballZombiesThrowTheirBallAtThePlantsWhenTheyFirstEat()
    {
        Load("冒险关卡4");
        // The ball flies over a mine, which bullets do not hit, to the plant behind.
        Grow(PlantType.天龙地雷, 5, 2);
        var behind = Grow(PlantType.平方射手, 1, 2);
        // Spawned one cell right of the mine's column. The ball must be thrown within five seconds
        // and must leave the shooter at column 1 at exactly 260.
        var football = (FootballZombie)Spawn(ZombieType.橄榄球僵尸, 2, Cell(5, 2).x + 1);
        Assert.True(Within(5, () => !football.isHaveFootball));
        Assert.True(Within(5, () => behind.currentHP == 260));

        Grow(PlantType.天龙地雷, 5, 4);
        var behindBlue = Grow(PlantType.平方射手, 1, 4);
        Spawn(ZombieType.蓝橄球僵尸, 4, Cell(5, 4).x + 1);
        // The blue version throws one BlueFootballBullet that stays on row 4.
        Assert.True(Within(5, () => Live<BlueFootballBullet>().Length == 1));
        Assert.Equal(4, Live<BlueFootballBullet>()[0].lineNum);
        Assert.True(Within(5, () => behindBlue.currentHP == 260));
        NoErrors();
    }
}

/// <summary>The dancers, the perish zombies, the junior and the water zombies.</summary>
public class SpecialZombieTests : GameTest
{
    [Fact]
    public void TheDancingZombieCallsFourDancersWhoRiseFromTheSoilAndHealItWhenTheyFall()
    {
        Load("冒险关卡4");
        Grow(PlantType.水瓶葵, 1, 2);
        // Spawned one cell right of the plant at column 1, so the leader calls its dancers at
        // once.
        var leader = (DancingZombie)Spawn(ZombieType.舞王僵尸, 2, Cell(1, 2).x + 1);
        Assert.True(Within(3, () => leader.backZombieList.All(d => d != null)));
        var dancers = leader.backZombieList.ToArray();
        // Dancers appear in rows 2, 2, 3 and 1, that is, two in the leader's row and one in each
        // row beside it.
        Assert.Equal(new[] { 2, 2, 3, 1 }, dancers.Select(d => d.currentCell.point.y));
        // While rising from the soil the dancers cannot be detected. They can be 1.1 seconds
        // later.
        Assert.All(dancers, d => Assert.False(d.CanBeDetect()));
        Assert.All(dancers, d => Assert.True(d.isLink));
        Run("wait 1.1");
        Assert.All(dancers, d => Assert.True(d.CanBeDetect()));

        // Afterwards the leader reports a max of 600 and 500 current health, and the fallen
        // dancer's slot is left null rather than removed, so the other dancers keep their indices.
        leader.TakeDamage(350);
        dancers[2].Die();
        Assert.Equal(600, leader.maxHP);
        Assert.Equal(500, leader.currentHP);
        Assert.Null(leader.backZombieList[2]);
        NoErrors();
    }

    [Fact]
    public void ThePerishCarSquishesPlantsMarksCellsWearsAndExplodes()
    {
        Load("冒险关卡4");
        var pea = Grow(PlantType.平方射手, 3, 2);
        // The car squashes the shooter and leaves perish marks in row 2 that make their cells not
        // unlocked.
        var car = (PerishCarZombie)Spawn(ZombieType.湮滅车僵尸, 2, Cell(3, 2).x + 1);
        Assert.True(Within(3, () => !pea.gameObject.activeSelf));
        Assert.Contains(SpecialEffectManager.Instance.perishMarkList, m => m.bornCell.point.y == 2);
        Assert.False(SpecialEffectManager.Instance.perishMarkList[0].bornCell.isUnlockCell);
        // The freeze has no effect on the car, and 600 damage shows the half-worn shell. Its death
        // makes one particle effect array.
        car.TranslationToFreezeState(5);
        Assert.Equal(AbnormalState.常态, car.abnormalState);
        car.TakeDamage(600);
        Assert.Same(car.halfCarShellSprite, car.carShellSr.sprite);

        car.Die();
        Assert.Single(Live<ParticleEftArray>());
    }

    [Fact]
    public void ThePerishZombieTakesAPlantWithItAndIgnoresExplosionsAndCharm()
    {
        Load("冒险关卡4");
        var pea = Grow(PlantType.平方射手, 3, 2);
        var perish = Spawn(ZombieType.湮滅僵尸, 2, Cell(3, 2).x + 1);
        // Explosion damage of 1800 leaves health at 270. The zombie then takes the shooter with it
        // within five seconds, is deactivated and leaves two FireCombustion objects.
        perish.TakeDamageByExplosion(1800);
        Assert.Equal(270, perish.currentHP);
        Assert.True(Within(5, () => !pea.gameObject.activeSelf));
        Assert.False(perish.gameObject.activeSelf);
        Assert.Equal(2, Live<FireCombustion>().Length);
    }

    [Fact]
    public void TheJuniorsSchoolbagThrowsATextbook()
    {
        Load("冒险关卡4");
        var junior = (JuniorZombie)Spawn(ZombieType.小学生僵尸, 2, 2);
        Assert.True(junior.isHaveShieldArmor);
        // 400 damage breaks the textbook shield.
        junior.juniorTextbook.TakeDamage(400);
        Run("wait 0.1");
        Assert.False(junior.isHaveShieldArmor);
        // A shooter is placed before the bag is broken. Breaking the bag makes exactly one
        // textbook effect, which is gone 3.2 seconds later.
        Grow(PlantType.平方射手, 0, 0);
        junior.Die();
        var bag = Live<JuniorSchoolbag>().Single();
        bag.TakeDamage(300);
        Assert.Single(Live<TextbookEft>());
        Run("wait 3.2");
        Assert.Empty(Live<TextbookEft>());
        NoErrors();
    }

    [Fact]
    public void DuckyZombiesSwimInWaterLanes()
    {
        Load("冒险关卡21");
        // Spawned on land at column 9 of water row 3, it enters the water within eight seconds,
        // hides its legs and shows its water mask. 370 damage then breaks the cone, the same 370
        // the land cone holds.
        var ducky = (DuckyTubeConeheadZombie)Spawn(ZombieType.鸭子救生圈路障僵尸, 3, Cell(9, 3).x);
        Assert.False(ducky.isInWater);
        Assert.True(Within(8, () => ducky.isInWater));
        Assert.All(ducky.legPartList, l => Assert.False(l.activeSelf));
        Assert.True(ducky.waterMask.gameObject.activeSelf);
        ducky.TakeDamage(370);
        Assert.False(ducky.conehead.gameObject.activeSelf);
    }

    [Fact]
    public void TheSnorkelDivesOutOfSightAndSurfacesWithSomething()
    {
        Load("冒险关卡21");
        var snorkel = Spawn(ZombieType.潜水僵尸, 2, Cell(8, 2).x);
        // Under water the snorkel cannot be detected in the usual way, only by the under-water
        // check. It surfaces within five seconds.
        Assert.True(Within(6, () => snorkel.isInWater && !snorkel.CanBeDetect()));
        Assert.True(snorkel.CanBeDetectUnderWater());
        Assert.True(Within(5, () => snorkel.CanBeDetect()));
        // Exactly one of the three things it can surface with appears.
        Assert.True(Within(2, () => Live<FootballBulletEft>().Length + Live<ZombieTrophy>().Length + Live<MiniJokerBox>().Length == 1));
        NoErrors();
    }

    [Fact]
    public void TheDolphinRiderDivesLeapsAPlantAndItsDolphinSwimsBack()
    {
        Load("冒险关卡26");
        // The rider starts at column 9, dives within five seconds and loses its dolphin within
        // ten, ending left of the plant at column 4. The dolphin then swims right and is gone
        // within 20 seconds.
        Grow(PlantType.海豚菇, 4, 2);
        var rider = (DolphinRiderZombie)Spawn(ZombieType.海豚骑士僵尸, 2, Cell(9, 2).x);
        Assert.True(Within(5, () => rider.isInWater));
        Assert.True(Within(10, () => !rider.isHaveDolphin));
        Assert.True(rider.transform.position.x < Cell(4, 2).x);
        var dolphin = Live<DolphinZombie>().Single();
        float x = dolphin.transform.position.x;
        Run("wait 1");
        Assert.True(dolphin.transform.position.x > x);
        Assert.True(Within(20, () => !dolphin.gameObject.activeSelf));
    }

    [Fact]
    public void OnLandTheDolphinRiderStrandsOneDolphin()
    {
        Load("冒险关卡21");
        // Row 0 is land in this level. The rider strands one dolphin, goes on to eat the shooter,
        // and half a second later there is still only one stranded dolphin.
        var pea = Grow(PlantType.平方射手, 3, 0);
        var rider = (DolphinRiderZombie)Spawn(ZombieType.海豚骑士僵尸, 0, Cell(3, 0).x + 1);
        Assert.True(Within(5, () => !rider.isHaveDolphin));
        Assert.Single(Live<StrandedDolphin>());
        Assert.True(Within(6, () => !pea.gameObject.activeSelf));
        Run("wait 0.5");
        Assert.Single(Live<StrandedDolphin>());
    }
}
