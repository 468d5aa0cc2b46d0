/*
 * A random box whose inherited DoCreate picks from the zodiac plant list and spawns the zodiac
 * cloud effect.
 */
using UnityEngine;

public class ZodiacBox : RandomBox
{
    public override PlantType plantType => PlantType.黄道盒子;

    public override PlantQualityType plantQualityType => PlantQualityType.随机植物;

    protected override void GetTarget()
    {
        becomePlantList = GameManager.Instance.PlantConf.allZodiacPlantList;
        airMassPrefab = GameManager.Instance.GameConf.zodiacAirMassEffect;
    }
}
