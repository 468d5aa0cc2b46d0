/*
 * A piercing bullet that records the cell it starts from and removes itself once it is a set
 * number of cells to the right of it.
 */
using UnityEngine;

/// <summary>
/// 鳄梨冲刺子弹：空间鳄梨死亡时向前冲咬，穿透，只冲出几格
/// </summary>
public class AvocadoSprintBullet : WhiteSpikeBullet
{
    [Tooltip("冲刺格数")]
    public int sprintCellNum = 3;
    private Cell currentCell;

    public override BulletType bulletType => BulletType.鳄梨冲刺子弹;

    // 记录出发的格子
    public void InitCurrentCell(Cell _cell)
    {
        currentCell = _cell;
    }

    protected override void Update()
    {
        base.Update();

        // For example, 3 cells with xCell 1 and xInterval 0.1 end the bullet past the cell's x +
        // 3.3. With no start cell the bullet is never ended here.
        if (currentCell != null && transform.position.x > currentCell.position.x + sprintCellNum * (CellManager.Instance.xCell + CellManager.Instance.xInterval))
        {
            SelfDestroy();
        }
    }

    protected override void ResetState()
    {
        base.ResetState();
        // Clearing the cell stops a reused bullet from measuring against an old start.
        currentCell = null;
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.greenBulletBoomEft, transform.position);
}
