/*
 * Extends the random box so that its animation-driven DoCreate turns it into either a random plant
 * or a random zombie, each with its own cloud effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class RainbowImitator : RandomBox
{
    #region 彩虹模仿者

    [Header("彩虹模仿者")]
        [Tooltip("变成植物的概率%")]
        public int probabilityToCreatePlant = 50;
        protected ParticleEft zombieAirMassPrefab;
        private List<Zombie> becomeZombieList = new List<Zombie>();

        #endregion

    public override PlantType plantType => PlantType.彩虹模仿者;

    public override PlantQualityType plantQualityType => PlantQualityType.随机植物;
    
    protected override void GetTarget()
    {
        becomePlantList = GameManager.Instance.PlantConf.allPlantList;
        airMassPrefab = GameManager.Instance.GameConf.randomBoxAirMassEffect;
        // Both fields are pointed at the shared configuration lists when Start calls GetTarget.
        becomeZombieList = GameManager.Instance.ZombieConf.allZombieList;
        zombieAirMassPrefab = GameManager.Instance.GameConf.zombieAirMassEffect;
    }

    public override void DoCreate()
    {
        bool isBecomePlant = Random.Range(0,100) < probabilityToCreatePlant;
        if (isBecomePlant)
        {
            CreatePlant();
            CreateAirMass();
        }
        else
        {
            CreateZombie();
            CreateZombieAirMass();
        }
    }

    private void CreateZombie()
    {
        // The cell is read before Die() so the zombie spawns in the box's row. The zombie gets the
        // current order number and the box's position.
        Cell targetCell = currentCell;
        Die();
        int zombieRandomIndex = Random.Range(0,becomeZombieList.Count);
        Zombie newZombie =
            PoolManager.Instance.GetObj(becomeZombieList[zombieRandomIndex].gameObject).GetComponent<Zombie>();
        newZombie.InitZombie(targetCell.point.y,ZombieManager.Instance.CurrentOrderNum,transform.position);
    }
    
    private void CreateZombieAirMass()
    {
        var zombieAirMass = Instantiate(zombieAirMassPrefab);
        zombieAirMass.InitParticleEft(transform.position);
    }
}
