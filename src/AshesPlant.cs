/*
 * Implements a one-shot explosive plant that cannot be eaten. Boom collects the affected cells,
 * then finds the zombies, obstacles and perish marks on those cells, applies damage, plays an
 * effect and dies. Both AddBoomCells and BoomEffect are empty here, so subclasses supply the blast
 * area and the visual; without an AddBoomCells override nothing is hit. The four protected lists
 * are shared state that Boom fills. They are emptied only in ResetState, which runs when Die
 * returns the plant to the pool.
 */
using System.Collections.Generic;

public class AshesPlant : AttackPlant
{
    public override bool CanBeEat { get => false; }

    /// <summary>
    /// Every collector below compares positions against this list, so AddBoomCells must fill it
    /// first.
    /// </summary>
    protected List<Cell> boomCellList = new List<Cell>();//爆炸格子列表
    protected List<Zombie> zombieBeExplosionList = new List<Zombie>();//在爆炸内的僵尸列表
    protected List<ZombieObstacle> obstacleBeExplosionList = new List<ZombieObstacle>();//在爆炸内的障碍物列表
    protected List<PerishMark> perishMarkBeExplosionList = new List<PerishMark>();//在爆炸内的腐烂标记列表

    protected virtual void AddBoomCells()
    {

    }

    /// <summary>
    /// Every zombie is checked against every boom cell, and null manager entries are skipped. A
    /// zombie is added once for each matching entry, so a cell listed twice adds it twice.
    /// </summary>
    protected virtual void AddBoomZombies()
    {
        if (ZombieManager.Instance.IsHaveZombie())
        {
            for (int i = 0; i < ZombieManager.Instance.zombieList.Count; i++)
            {
                for (int j = 0; j < boomCellList.Count; j++)
                {
                    if (ZombieManager.Instance.zombieList[i] != null && ZombieManager.Instance.zombieList[i].currentCell == boomCellList[j])
                    {
                        zombieBeExplosionList.Add(ZombieManager.Instance.zombieList[i]);
                    }
                }
            }
        }
    }

    protected virtual void AddBoomObstacles()
    {
        // Obstacles and perish marks are matched by their bornCell rather than by a moving current
        // cell.
        for (int i = 0; i < ToolManager.Instance.zombieObstacleList.Count; i++)
        {
            for (int j = 0; j < boomCellList.Count; j++)
            {
                if (ToolManager.Instance.zombieObstacleList[i].bornCell == boomCellList[j])
                {
                    obstacleBeExplosionList.Add(ToolManager.Instance.zombieObstacleList[i]);
                }
            }
        }
    }

    protected virtual void AddPerishMarkList()
    {
        for (int i = 0; i < SpecialEffectManager.Instance.perishMarkList.Count; i++)
        {
            for (int j = 0; j < boomCellList.Count; j++)
            {
                if (SpecialEffectManager.Instance.perishMarkList[i].bornCell == boomCellList[j])
                {
                    perishMarkBeExplosionList.Add(SpecialEffectManager.Instance.perishMarkList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Zombies take the explosion-specific damage path and obstacles take ordinary damage, both at
    /// the current attackValue, so a boost from ImproveAttackValue raises both. Perish marks are
    /// removed instead of damaged.
    /// </summary>
    protected virtual void BoomDamage()
    {
        for (int i = 0; i < zombieBeExplosionList.Count; i++)
        {
            zombieBeExplosionList[i].TakeDamageByExplosion(attackValue);
        }

        for (int i = 0; i < obstacleBeExplosionList.Count; i++)
        {
            obstacleBeExplosionList[i].TakeDamage(attackValue);
        }

        for (int i = 0; i < perishMarkBeExplosionList.Count; i++)
        {
            perishMarkBeExplosionList[i].RemovePerishMark();
        }
    }

    protected virtual void BoomEffect()
    {

    }

    /// <summary>
    /// Order matters: cells before targets, and targets before damage. Die comes last and pools the
    /// plant, and pooling clears the lists so a reused instance starts empty.
    /// </summary>
    public void Boom()
    {
        AddBoomCells();
        AddBoomZombies();
        AddBoomObstacles();
        AddPerishMarkList();
        BoomDamage();
        BoomEffect();
        Die();
    }

    protected override void ResetState()
    {
        base.ResetState();
        boomCellList.Clear();
        zombieBeExplosionList.Clear();
        obstacleBeExplosionList.Clear();
        perishMarkBeExplosionList.Clear();
    }
}
