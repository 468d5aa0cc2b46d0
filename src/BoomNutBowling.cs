/*
 * A bowling nut that explodes on its first hit: striking a shield and striking a zombie both lead
 * into EventWhenFirstStrike. That method collects the 3×3 block of cells around the nut, spawns a
 * star effect and damages each zombie found in those cells. It then dies and plays the blast
 * sound. The zombie list is scratch state cleared right after use, and the cell list is cleared in
 * ResetState.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoomNutBowling : NutBowling
{
    public override PlantType plantType { get => PlantType.爆炸坚果保龄球;}
    public List<Cell> boomCellPoints = new List<Cell>();//爆炸格子集合
    private List<Zombie> zombieBeExplosionList = new List<Zombie>();//在爆炸内的僵尸列表

    protected override void EventWhenStrikeShield(ZombieShieldArmor _shieldToStrike)
    {
        EventWhenFirstStrike();
    }

    protected override void EventWhenStrikeZombie(Zombie _zombieToStrike)
    {
        EventWhenFirstStrike();
    }

    protected override void EventWhenFirstStrike()
    {
        AddBoomCells();

        // 爆炸特效
        BecomeStars boomEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.becomeStarsEffect).GetComponent<BecomeStars>();
        boomEft.InitEft(transform.position);

        if (ZombieManager.Instance.zombieList.Count > 0)
        {
            for (int i = 0; i < ZombieManager.Instance.zombieList.Count; i++)
            {
                for (int j = 0; j < boomCellPoints.Count; j++)
                {
                    if (ZombieManager.Instance.zombieList[i] != null && ZombieManager.Instance.zombieList[i].currentCell == boomCellPoints[j])
                    {
                        zombieBeExplosionList.Add(ZombieManager.Instance.zombieList[i]);
                    }
                }
            }
        }

        for (int i = 0; i < zombieBeExplosionList.Count; i++)
        {
            // A zombie whose HP the blast meets or exceeds spawns three pink bullets at its
            // position and is removed from the manager before the damage call. For example,
            // attackValue 1800 against currentHP 1800 takes this branch.
            if (attackValue >= zombieBeExplosionList[i].currentHP)
            {
                // 生成粉色弹爆炸特效
                BulletManager.Instance.CreatePinkBulletOneByOne(3, zombieBeExplosionList[i].transform.position);

                // 移除僵尸
                ZombieManager.Instance.RemoveZombie(zombieBeExplosionList[i]);
            }

            zombieBeExplosionList[i].TakeDamageByExplosion(attackValue);
        }
        // The list is cleared here, not in ResetState, so the next explosion starts with no
        // leftover targets.
        zombieBeExplosionList.Clear();
        Die();

        AudioManager.Instance.PlayCherryBoomSfx();
    }

    public void AddBoomCells()
    {
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                // Offsets -1, 0 and 1 on x and y give nine lookups, the nut's own cell included.
                boomCellPoints.Add(CellManager.Instance.GetCellByPoint(currentCell.point.x + i, currentCell.point.y + j));
            }
        }
    }

    protected override void ResetState()
    {
        base.ResetState();
        boomCellPoints.Clear();
    }
}
