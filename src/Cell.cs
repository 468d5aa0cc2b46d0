/*
 * Holds one board cell as plain data: its grid point, world position, terrain type, placement and
 * unlock flags, and four separate occupant slots for a plant, vehicle, pumpkin and bean. Each
 * slot's property setter keeps the matching isHave flag equal to whether the slot is non-null, so
 * code that assigns through the properties can read the bool fields directly. Setting the public
 * bools directly can make them disagree with the slots.
 */
using UnityEngine;

/// <summary>
/// 格子
/// </summary>
public class Cell
{
    /// <summary>
    /// 格子当前的植物
    /// </summary>
    private Plant currentPlantOnCell;

    /// <summary>
    /// 格子上当前的载具
    /// </summary>
    private Plant currentVehicleOnCell;

    /// <summary>
    /// 格子上当前的南瓜头
    /// </summary>
    private Plant currentPumpkinOnCell;
    /// <summary>
    /// 格子当前的豆子
    /// </summary>
    private Plant currentBeanOnCell;

    /// <summary>
    /// 格子上是否有植物
    /// </summary>
    [Tooltip("格子上是否有植物")]
    public bool isHavePlantOnCell;
    /// <summary>
    /// 格子上是否有载具
    /// </summary>
    [Tooltip("格子上是否有载具")]
    public bool isHaveVehicleOnCell;

    /// <summary>
    /// 格子上是否有南瓜头
    /// </summary>
    [Tooltip("格子上是否有南瓜头")]
    public bool isHavePumpkinOnCell;
    /// <summary>
    /// 格子上是否有豆子
    /// </summary>
    [Tooltip("格子上是否有豆子")]
    public bool isHaveBeanOnCell;

    /// <summary>
    /// 格子二位坐标
    /// </summary>
    public Vector2Int point;

    /// <summary>
    /// 格子对象
    /// </summary>
    public Vector2 position;

    /// <summary>
    /// 是否可以放置植物在此格子上
    /// </summary>
    public bool canPlantOnCell;

    /// <summary>
    /// 格子类型
    /// </summary>
    public CellType cellType;

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool isUnlockCell = true;

    /// <summary>
    /// 格子构造
    /// </summary>
    /// <param name="_point">格子二位坐标</param>
    /// <param name="_position">格子对象</param>
    /// <param name="_havePlantOnGrass">格子上是否有植物</param>
    /// <param name="_canPlant">是否可以放置植物在此格子上</param>
    /// <param name="_cellType">格子类型</param>
    public Cell(Vector2Int _point,
                Vector2 _position,
                bool _havePlantOnGrass,
                bool _canPlant,
                CellType _cellType)
    {
        point = _point;
        position = _position;
        // The constructor sets only the plant flag, never a plant. A cell built with true reports
        // a plant while CurrentPlantOnCell is still null, until the property is assigned.
        isHavePlantOnCell = _havePlantOnGrass;
        canPlantOnCell = _canPlant;
        cellType = _cellType;
    }

    /// <summary>当前格子上的植物</summary>
    public Plant CurrentPlantOnCell
    {
        get { return currentPlantOnCell; }
        set
        {
            currentPlantOnCell = value;
            // Assigning null clears isHavePlantOnCell and assigning any Plant sets it true. The
            // other three setters follow the same rule for their own flag.
            if (currentPlantOnCell == null) isHavePlantOnCell = false;
            else isHavePlantOnCell = true;
        }
    }

    /// <summary>当前格子上的载具</summary>
    public Plant CurrentVehicleOnCell
    {
        get { return currentVehicleOnCell; }
        set
        {
            currentVehicleOnCell = value;
            if (currentVehicleOnCell == null) isHaveVehicleOnCell = false;
            else isHaveVehicleOnCell = true;
        }
    }

    /// <summary>当前格子上的南瓜头</summary>
    public Plant CurrentPumpkinOnCell
    {
        get { return currentPumpkinOnCell; }
        set
        {
            currentPumpkinOnCell = value;
            if (currentPumpkinOnCell == null) isHavePumpkinOnCell = false;
            else isHavePumpkinOnCell = true;
        }
    }
    /// <summary>当前格子上的豆子</summary>
    public Plant CurrentBeanOnCell
    {
        get { return currentBeanOnCell; }
        set
        {
            currentBeanOnCell = value;
            if (currentBeanOnCell == null) isHaveBeanOnCell = false;
            else isHaveBeanOnCell = true;
        }
    }

    /// <summary>变成池塘</summary>
    public void TransToWaterCell() => cellType = CellType.池水;
}
