/*
 * Drives a star conversion machine held by the player. Each frame it looks for the cell under the
 * mouse. If that cell lies within 2 units, it shows a semi-transparent preview machine there and
 * places a real machine on a left click; otherwise it marks itself out of range.
 * StarConversionMachineUI moves it with the cursor, reads isFinishPlace and isOutOfRange, and
 * calls PushSelfToPool, which also removes the preview.
 */
using UnityEngine;

public class StarConversionMachineInHand : MonoBehaviour
{
    // 置入星光转换机
    StarConversionMachine machineInCell;
    // 是否置入完成
    public bool isFinishPlace = false;
    /// <summary>
    /// Read by StarConversionMachineUI, where a left click while this is true cancels the hold.
    /// </summary>
    public bool isOutOfRange = false;
    /// <summary>
    /// Passed to each placed machine; the UI supplies its completed-use count plus one, so the
    /// first machine placed receives 1.
    /// </summary>
    int useNum = 0;

    // Update is called once per frame
    void Update()
    {
        Cell cell = CellManager.Instance.GetCellByMouse();
        if (cell!=null && Vector2.Distance(cell.position, transform.position) < 2)
        {
            isOutOfRange = false;
            CreateMachineInCell(cell);
        }
        else
            isOutOfRange = true;
    }

    /// <summary>
    /// 初始化星光转换机
    /// </summary>
    public void InitStarConversionMachineInHand(int _useNum)
    {
        transform.SetParent(LVManager.Instance.transform);
        // Reset because the object comes from a pool and may still hold true from its previous
        // placement.
        isFinishPlace = false;
        useNum = _useNum;
    }

    void CreateMachineInCell(Cell targetC)
    {
        if (machineInCell == null)
        {
            // The preview is created once and afterwards only moved; while out of range it stays
            // at the last cell until DestroyMachineInCell removes it.
            machineInCell = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.starConversionMachine.gameObject).GetComponent<StarConversionMachine>();
            machineInCell.transform.position = targetC.position;
            machineInCell.transform.SetParent(PlantManager.Instance.transform);
            machineInCell.SetSrArrayOpacity(0.6f);

        }
        else
        {
            machineInCell.transform.position = targetC.position;
        }
        // 尝试放置机器
        if (machineInCell != null && Input.GetMouseButtonDown(0))
        {
            PlaceMachine(targetC);
        }
    }

    /// <summary>
    /// 放置星光转换机
    /// </summary>
    /// <param name="targetC"></param>
    void PlaceMachine(Cell targetC)
    {
        // 放置新机器
        StarConversionMachine smachine = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.starConversionMachine).GetComponent<StarConversionMachine>();
        // The real machine is a separate pooled object given the cell position and use number; the
        // preview stays until this object is pushed back.
        smachine.InitStarConversionMachine(targetC.position,useNum);
        isFinishPlace = true;
        AudioManager.Instance.PlayGrowPlantSfx();
    }

    // 销毁Cell中的机器
    void DestroyMachineInCell()
    {
        if (machineInCell != null)
        {
            machineInCell.SelfDestroy();
            // Cleared so the next use of this pooled object creates a new preview.
            machineInCell = null;
        }
    }

    // 自我销毁
    public void PushSelfToPool()
    {
        // 停止所有协程
        StopAllCoroutines();
        CancelInvoke();
        // 销毁cell中机器
        DestroyMachineInCell(); // 销毁虚影
        PoolManager.Instance.PushObj(GameManager.Instance.GameConf.starConversionMachineInHand,
            gameObject);
    }
}
