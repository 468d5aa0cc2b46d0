/*
 * Ash plant whose blast area is its own cell plus the eight around it. InitPlant starts the
 * explosion animation, AddBoomCells gathers the cells, and BoomEffect spawns a particle burst,
 * shakes the camera and plays a sound.
 */
using UnityEngine;

/// <summary>
/// 双子樱桃：种下后播放爆炸动画，炸掉周围3×3格子里的僵尸
/// </summary>
public class GeminiCherry : AshesPlant
{
    public override PlantType plantType { get => PlantType.双子樱桃; }

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);
        // The explosion comes from the animation event Boom.
        anim.SetTrigger("BoomTrig");
    }

    // 自身格子和周围八格
    protected override void AddBoomCells()
    {
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                Cell cell = CellManager.Instance.GetCellByPoint(currentCell.point.x + i, currentCell.point.y + j);
                // An offset with no cell comes back null and is skipped, so a plant near the edge
                // collects fewer than nine cells.
                if (cell != null) boomCellList.Add(cell);
            }
        }
    }

    protected override void BoomEffect()
    {
        ParticleEft boomEft = Instantiate(GameManager.Instance.GameConf.cherryAirMassEffect);
        boomEft.InitParticleEft(transform.position);
        Utils.CameraShake();
        AudioManager.Instance.PlayCherryBoomSfx();
    }
}
