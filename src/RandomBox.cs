/*
 * Holds a plant that removes itself when its animation calls DoCreate and puts a random plant from
 * a configured list into the same cell, with a cloud effect at its position. Start loads the list
 * and the effect through GetTarget, which subclasses override to change both.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomBox : Plant
{
    protected List<Plant> becomePlantList = new List<Plant>();

    protected ParticleEft airMassPrefab = null;

    public override PlantType plantType => PlantType.随机盒子;

    public override PlantQualityType plantQualityType => PlantQualityType.随机植物;

    protected override void Start()
    {
        base.Start();
        GetTarget();
    }
    
    protected virtual void GetTarget()
    {
        becomePlantList = GameManager.Instance.PlantConf.allPlantList;
        airMassPrefab = GameManager.Instance.GameConf.randomBoxAirMassEffect;
    }

    public virtual void DoCreate()
    {
        CreatePlant();
        CreateAirMass();
    }
    

    protected void CreatePlant()
    {
        Cell targetCell = currentCell;
        Die();
        // An empty list leaves no valid index, and the lookup throws.
        int plantRandomIndex = Random.Range(0,becomePlantList.Count);
        PlantType createPlantType = becomePlantList[plantRandomIndex].plantType;
        PlantManager.Instance.CreatePlant(createPlantType,targetCell);
    }

    protected void CreateAirMass()
    {
        var airMass = Instantiate(airMassPrefab);
        airMass.InitParticleEft(transform.position);
    }
}
