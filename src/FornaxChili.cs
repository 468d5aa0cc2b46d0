/*
 * Ash plant that fills the two AshesPlant hooks: AddBoomCells collects every cell in the planted
 * row, and BoomEffect places a pooled stove effect on that row for stoveExistenceTime seconds,
 * shakes the camera and plays a burn sound. The explosion itself starts from the BoomTrig trigger
 * set in InitPlant.
 */
using UnityEngine;

/// <summary>
/// 天炉辣椒：种下后播放爆炸动画，烧掉整行的僵尸，并在这一行留下天炉火焰
/// </summary>
public class FornaxChili : AshesPlant
{
    [Header("天炉辣椒")]
    [Tooltip("天炉火焰持续时间")] public float stoveExistenceTime = 10f;

    public override PlantType plantType { get => PlantType.天炉辣椒; }

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);
        anim.SetTrigger("BoomTrig");
    }

    // 所在行的全部格子
    protected override void AddBoomCells()
    {
        for (int i = 0; i < CellManager.Instance.cellList.Count; i++)
        {
            // A linear scan of every cell; matching on point.y keeps exactly the planted row.
            if (CellManager.Instance.cellList[i].point.y == currentCell.point.y) boomCellList.Add(CellManager.Instance.cellList[i]);
        }
    }

    protected override void BoomEffect()
    {
        // The fire lane sits in the middle of the row, between the first column and the spawn column.
        int lineNum = currentCell.point.y;
        // Both cells share the row, so y stays the same and x is their average, e.g. -4 and 4 give
        // 0.
        Vector2 stovePos = (CellManager.Instance.GetCellByPoint(0, lineNum).position + CellManager.Instance.GetCellByLineNum(lineNum).position) / 2;
        StoveEft stoveEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.stoveEft).GetComponent<StoveEft>();
        stoveEft.InitEft(stovePos);
        stoveEft.InitStoveEft(stoveExistenceTime, lineNum);
        Utils.CameraShake();
        AudioManager.Instance.PlayChiliBurnSfx();
    }
}
