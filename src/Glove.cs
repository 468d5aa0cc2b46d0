/*
 * Lets the player lift an existing plant and move it to another cell. Update highlights the
 * choosable plant under the glove, and a mouse release takes a disabled pooled copy into the hand
 * that follows the cursor. Over a valid cell, a semi-transparent pooled copy previews the spot. A
 * mouse press there moves the real plant's cell records, returns both copies to the pool and sets
 * isFinishTransplant for the owner to read; CancellGrowPlant drops the copies without moving
 * anything.
 */
using UnityEngine;

public class Glove : MonoBehaviour
{
    /// <summary>
    /// targetPlant is the real plant being moved; plantInHand and plantInCell are only pooled
    /// copies used for display.
    /// </summary>
    public Plant targetPlant = null;    // 当前触发的植物
    public Plant plantInHand = null;    // 手套中的植物
    private Plant plantInCell = null;   // 格子中的植物
    private bool canChoosePlant = true;    // 选择植物的开关

    public bool isFinishTransplant = false;     // 是否完成移植
    void Update()
    {
        Plant plant = PlantManager.Instance.GetPlantByChoosePoint(transform.position);

        // 手动点击植物并拿起
        if (plant != null && Vector2.Distance(plant.transform.position, transform.position) < 1.1f)
        {
            // Moving to a different plant clears the old highlight only while choosing is allowed,
            // so a held plant keeps its highlight.
            if (targetPlant != null && targetPlant != plant && canChoosePlant) { targetPlant.RestoreBrightColor(); }
            if (canChoosePlant && plant.CanBeChoose())
            {
                targetPlant = plant;
                targetPlant.SetupBrightColor(0.25f);
            }
            // Pick-up happens on release while placement needs a fresh press, so the click that
            // lifts a plant does not also drop it.
            if (Input.GetMouseButtonUp(0))
            {
                AddPlantToHand(targetPlant);
            }
        }

        // 手套选中植物后如果超出判断范围则取消
        if (targetPlant != null && plantInHand == null && Vector2.Distance(targetPlant.transform.position, transform.position) > 2)
        {
            targetPlant.RestoreBrightColor();
            targetPlant = null;
        }

        FollowCursor();
        CreateTransparentPlant();
    }


    /// <summary>
    /// 将指定对象放入手套中
    /// </summary>
    /// <param name="_targetPlant"></param>
    private void AddPlantToHand(Plant _targetPlant)
    {
        if (plantInHand != null) return;
        // Copies the prefab for this plant type rather than the real plant, which stays in its
        // cell until the move completes.
        Plant temp = PlantManager.Instance.GetPlantByType(_targetPlant.plantType).GetComponent<Plant>();
        if (temp == null)
        {
            print("手套无法获取这个植物捏");
            return;
        }
        plantInHand = PoolManager.Instance.GetObj(temp.gameObject).GetComponent<Plant>();
        plantInHand.TranslationToDisable();  // 禁用植物功能
        plantInHand.SetSrArrayMostFront();
        // Locks selection so targetPlant stays the chosen plant until the move ends or is
        // cancelled.
        canChoosePlant = false;

        AudioManager.Instance.PlayChooseCardBeforeGameSfx();
    }

    /// <summary>
    /// 让手套中植物跟从鼠标
    /// </summary>
    private void FollowCursor()
    {
        if (plantInHand == null) return;

        Vector3 mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePoint.z = 0;
        plantInHand.transform.position = mousePoint;
    }

    /// <summary>
    /// 生成占位植物
    /// </summary>
    private void CreateTransparentPlant()
    {

        if (plantInHand != null)
        {
            Vector3 mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Cell targetCell = CellManager.Instance.GetCellByWorldPos(mousePoint);
            // The preview only appears on a cell that HandManager accepts for this plant and that
            // is within 2 units of the pointer; anywhere else, an existing preview goes back to
            // the pool.
            if (HandManager.Instance.CanGrowPlantInCell(plantInHand, targetCell) && Vector2.Distance(mousePoint, targetCell.position) < 2)
            {
                CreatePlantInCell(targetCell);
            }
            else
            {
                if (plantInCell != null)
                {
                    plantInCell.PushSelfToPool();
                    plantInCell = null;
                }
            }
        }
    }


    /// <summary>
    /// 生成放置在格子中的占位植物
    /// </summary>
    /// <param name="_targetCell"></param>
    private void CreatePlantInCell(Cell _targetCell)
    {
        if (plantInCell == null)
        {
            // The preview is made once and after that only moved, so sliding across cells reuses
            // the same object.
            plantInCell = PoolManager.Instance.GetObj(plantInHand.gameObject).GetComponent<Plant>();
            plantInCell.transform.position = _targetCell.position;
            plantInCell.transform.SetParent(PlantManager.Instance.transform);   // 设置父对象
            plantInCell.TranslationToDisable();
            plantInCell.SetSrArrayOpacity(0.6f);
            plantInCell.SetTransparentSrArraySort(_targetCell);
        }
        else
        {
            plantInCell.transform.position = _targetCell.position;
        }

        if (plantInHand != null && Input.GetMouseButtonDown(0))
        {
            ChangePlantCell(_targetCell);
        }
    }

    /// <summary>
    /// 完成植物替换，把指定植物移动到新格子中
    /// </summary>
    private void ChangePlantCell(Cell _targetCell)
    {
        // If the real plant was deactivated or removed from PlantManager while held, the move is
        // abandoned and the copies are dropped.
        if (targetPlant == null || !targetPlant.gameObject.activeSelf || !PlantManager.Instance.plantList.Contains(targetPlant))
        {
            CancellGrowPlant();
            return;
        }

        // The old cell must be cleared before the new one is filled, so the plant ends up recorded
        // in one cell only.
        targetPlant.ClearCell();              // 清除原有格子记录
        targetPlant.FillCell(_targetCell);    // 填充格子记录
        targetPlant.RestoreBrightColor();     // 使亮色颜色回归
        targetPlant.SetSrArraySort();      // 层级回归

        plantInHand.PushSelfToPool();
        plantInHand = null;
        plantInCell.PushSelfToPool();
        plantInCell = null;

        // GloveUI polls this flag to start the cooldown and put the glove away.
        isFinishTransplant = true;
        canChoosePlant = true;
        if (_targetCell.cellType == CellType.草地) AudioManager.Instance.PlayGrowPlantSfx();
        if (_targetCell.cellType == CellType.池水) AudioManager.Instance.PlayGrowPlantInWaterSfx();
    }
    public void CancellGrowPlant()
    {
        if (targetPlant != null)
            targetPlant.RestoreBrightColor();
        if (plantInHand != null)
        {
            plantInHand.PushSelfToPool();
            plantInHand = null;
        }
        if (plantInCell != null)
        {
            plantInCell.PushSelfToPool();
            plantInCell = null;
        }
        canChoosePlant = true;
    }
}
