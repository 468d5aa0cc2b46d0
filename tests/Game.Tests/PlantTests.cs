using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules every plant shares.</summary>
public class PlantRuleTests : GameTest
{
    [Fact]
    public void AZombieEatsThePlantInFrontUntilItDiesThenWalksOn()
    {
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
        Load("冒险关卡4");
        var plant = Grow(PlantType.平方射手, 2, 2);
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

        // A tick a second takes 5 % of the current HP: 300, 285, 271.
        plant.TranslationToPoisoned(2.5f);
        Run("wait 1.05");
        Assert.Equal(285, plant.currentHP);
        Run("wait 1");
        Assert.Equal(271, plant.currentHP);
        Run("wait 1");
        Assert.Equal(AbnormalState.常态, plant.abnormalState);
        plant.TranslationToElectricShockState(1);
        Run("wait 1.1");
        Assert.Equal(AbnormalState.常态, plant.abnormalState);
    }

    [Fact]
    public void MushroomsSleepByDayAndShootAtNight()
    {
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
