/*
 * Builds the lawn grid on Awake and answers queries about it. Cells are laid out column by column
 * from the manager's position, each step spaced by cell size plus interval. The grid is built
 * twice: once as child objects carrying a BoxCollider2D, and once as Cell data in cellList. After
 * the list is built, column 9 is marked unplantable and, if the map has water, the listed lines
 * become water cells up to column 8. Lookups then find cells by nearest world or mouse position,
 * by column and line, or by horizontal distance within a line.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 草坪管理器
/// </summary>
public class CellManager : MonoBehaviour
{
    public MapType mapType = MapType.陆地地图;
    [Tooltip("行数")]
    public int line = 5;
    [Tooltip("列数")]
    public int column = 10;
    [Tooltip("一格草皮的宽度")]
    public float xCell = 1.2f;
    [Tooltip("一格草皮的高度")]
    public float yCell = 1.5f;
    [Tooltip("草皮的横向间隔")]
    public float xInterval = 0.14f;
    [Tooltip("草皮的纵向间隔")]
    public float yInterval = 0.12f;

    [Header("水路")]
    [Tooltip("是否含有水路")]
    public bool isContainWater = false;
    /// <summary>
    /// Line indices that matter only when isContainWater is true.
    /// </summary>
    [Tooltip("水路行数")]
    public List<int> waterLineList = new List<int>();
    [Tooltip("陆路行数")]
    public List<int> landLineList = new List<int>();

    List<Vector2> pointList = new List<Vector2>(); //坐标（点）列表
    /// <summary>
    /// Filled in column-major order, so the cell at column j and line i sits at index j*line+i.
    /// </summary>
    public List<Cell> cellList = new List<Cell>(); //地图格子列表

    #region 单例模式
    public static CellManager Instance { get; private set; }

    private void Awake()
    {
        //单例模式赋值
        Instance = this;

        // Instance is assigned before this because the collider copies are parented under
        // Instance.transform. The colliders and the list use the same position formula, so each
        // collider lies over its Cell.
        CreateCellsBaseColl();
        CreateCellsBaseList();
    }
    #endregion

    /// <summary>
    /// 创建格子碰撞体
    /// </summary>
    private void CreateCellsBaseColl()
    {
        // The template keeps its own collider and stays under the manager at its origin, beside
        // the copies made from it.
        GameObject tempObj = new GameObject();
        var bc2d = tempObj.AddComponent<BoxCollider2D>();
        bc2d.size = new Vector2(xCell, yCell);
        tempObj.transform.SetParent(transform);
        tempObj.transform.position = transform.position;
        for (int j = 0; j < column; j++)
        {
            for (int i = 0; i < line; i++)
            {
               // Columns step right and lines step up; the name reads line first, then column.
               var obj = Instantiate(tempObj, transform.position + new Vector3((xCell + xInterval) * j, (yCell+ yInterval) * i), Quaternion.identity, Instance.transform);
                obj.name = "草皮" + i.ToString() + "-" + j.ToString();
            }
        }
    }

    /// <summary>
    /// 创建点列表方法
    /// </summary>
    private void CreatePointsBaseList()
    {
        for (int j = 0; j < column; j++)
        {
            for (int i = 0; i < line; i++)
            {
                pointList.Add(transform.position + new Vector3((xCell + xInterval) * j, (yCell + yInterval) * i));
            }
        }
    }

    /// <summary>
    /// 创建格子列表方法
    /// </summary>
    private void CreateCellsBaseList()
    {
        for (int j = 0; j < column; j++)
        {
            for (int i = 0; i < line; i++)
            {
                cellList.Add(new Cell(new Vector2Int(j, i), transform.position + new Vector3((xCell + xInterval) * j, (yCell + yInterval) * i), false,true, CellType.草地));
            }
        }
        // Column 9 is hardcoded. On a grid with fewer than ten columns no cell is affected, and on
        // a wider grid only the tenth column is blocked.
        SetCellColumnCannotPlant(9); //第10列不能放置植物
        // Runs after column 9 is blocked and converts only columns 0 to 8, so the last column
        // stays grass.
        if (isContainWater) //有水
            SetWaterLine();
    }

    /// <summary>
    /// 设置某列格子不可放置植物
    /// </summary>
    /// <param name="_columnIndex">列号</param>
    private void SetCellColumnCannotPlant(int _columnIndex)
    {
        for (int i = 0; i < cellList.Count; i++)
        {
            if (cellList[i].point.x == _columnIndex)
            {
                cellList[i].canPlantOnCell = false;
            }
        }
    }

    /// <summary>
    /// 设置某行格子为水路
    /// </summary>
    private void SetWaterLine()
    {
        for (int i = 0; i < cellList.Count; i++)
        {
            for (int j = 0; j < waterLineList.Count; j++)
            {
                // point.x is the column and point.y is the line.
                if (cellList[i].point.x <= 8 && cellList[i].point.y == waterLineList[j]) 
                {
                    cellList[i].TransToWaterCell();
                }
            }
        }
    }

    /// <summary>
    /// 通过鼠标获取草坪位置
    /// </summary>
    public Vector2 GetCellPositionByMouse()
    {
        // ScreenToWorldPoint returns a Vector3 that is narrowed to Vector2 here, dropping depth; a
        // main camera must exist.
        return GetCellPositionByWorldPos(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    }

    /// <summary>
    /// 通过世界坐标获取草坪位置
    /// </summary>
    public Vector2 GetCellPositionByWorldPos(Vector2 _worldPos)
    {
        return GetCellByWorldPos(_worldPos).position;
    }

    /// <summary>
    /// 通过鼠标点获取草坪
    /// </summary>
    public Cell GetCellByMouse()
    {
        return GetCellByWorldPos(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    }

    /// <summary>
    /// 通过世界坐标获取草坪
    /// </summary>
    public Cell GetCellByWorldPos(Vector2 _worldPos)
    {
        // Linear scan for the smallest distance. Because of the 1000000 start value, an empty
        // cellList, or every cell lying that far or farther, returns null. Ties keep the earlier
        // cell because the comparison is strict.
        float minDistance = 1000000;
        Cell retCell = null;
        for (int i = 0; i < cellList.Count; i++)
        {
            if (Vector2.Distance(_worldPos, cellList[i].position) < minDistance)
            {
                minDistance = Vector2.Distance(_worldPos, cellList[i].position);
                retCell = cellList[i];
            }
        }
        return retCell;
    }

    /// <summary>
    /// 获取僵尸生成的格子（暂定行数，第10列， X-2） 
    /// </summary>
    /// <param name="_lineNum">行数</param>
    public Cell GetCellByLineNum(int _lineNum)
    {
        // Zombie spawn cells are in column 9; a line number outside the grid returns null.
        return GetCellByPoint(9, _lineNum);
    }

    /// <summary>
    /// 通过列号行号获取格子
    /// </summary>
    public Cell GetCellByPoint(int _columnNum, int _lineNum)
    {
        for (int i = 0; i < cellList.Count; i++)
        {
            // The Vector2Int point is converted to Vector2 and compared exactly, which matches
            // because both sides hold whole numbers.
            if ((Vector2)(cellList[i].point) == new Vector2(_columnNum, _lineNum))
            {
                return cellList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过水平行数和x距离获取最近垂直格子
    /// </summary>
    public Cell GetCellByHorizonLine(int _lineNum, Vector3 _pos)
    {
        // Only the x distance counts, so _pos.y is ignored and the cell whose column is
        // horizontally closest wins. A line number not in the grid returns null.
        float minDistance = 1000000;
        Cell retCell = null;
        for (int i = 0; i < cellList.Count; i++)
        {
            if(cellList[i].point.y == _lineNum)
            {
                if(Mathf.Abs(cellList[i].position.x - _pos.x) < minDistance)
                {
                    minDistance = Mathf.Abs(cellList[i].position.x - _pos.x);
                    retCell = cellList[i];
                }
            }
        }
        return retCell;
    }

    /// <summary>
    /// 判断某行是不是水路
    /// </summary>
    public bool isLineWater(int _lineNum)
    {
        // Returns false whenever isContainWater is off, even if waterLineList has entries.
        bool t_isLineWater = false; //该行是不是水路
        if (isContainWater)
        {
            for (int j = 0; j < waterLineList.Count; j++)
            {
                if (_lineNum == waterLineList[j])
                    t_isLineWater = true;
            }
        }
        return t_isLineWater;
    }
}
