/*
 * Lets the player hold one plant card at a time, drag it under the cursor and plant it into a grid
 * cell. AddPlantToHand takes the held plant from the pool, and each frame Update moves it to the
 * cursor and then tests the cell beneath, showing a 0.6-opacity preview there when
 * CanGrowPlantInCell and a distance test both pass. Holding the left button over a valid cell
 * hands the held plant to InitPlant. Clicking over a rejected spot, or holding the right button,
 * returns the held plant and its preview to the pool. The held plant and the preview are shared
 * fields that these paths clear together.
 */
using UnityEngine;

// Plant Event
public class HandManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last HandManager to wake is the one other code reaches.
    /// </summary>
    public static HandManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }


    /// <summary>
    /// Null when nothing is held, and then FollowCursor and CreateTransparentPlant do nothing.
    /// </summary>
    [HideInInspector]
    public Plant currentPlantOnHand;
    private GameObject plant;
    /// <summary>
    /// The semi-transparent preview placed in the target cell; it is null whenever no valid cell is
    /// under the cursor.
    /// </summary>
    private Plant plantInCell;

    private void Update()
    {
        // Moving first puts the held plant at the cursor before the cell test runs in the same
        // frame.
        FollowCursor();
        CreateTransparentPlant();
    }

    /// <summary>
    /// Picking a new card returns any plant already in hand, and its preview, to the pool first, so
    /// only one plant is ever held.
    /// </summary>
    public void AddPlantToHand(PlantType _plantType)
    {
        if (currentPlantOnHand != null)
        {
            currentPlantOnHand.PushSelfToPool();
        }
        if (plantInCell != null)
        {
            plantInCell.PushSelfToPool();
            plantInCell = null;
        }
        Plant plant = PlantManager.Instance.GetPlantByType(_plantType).GetComponent<Plant>();
        if (plant == null)
        {
            print("没有这个植物捏");
            return;
        }
        currentPlantOnHand = PoolManager.Instance.GetObj(plant.gameObject).GetComponent<Plant>();
        currentPlantOnHand.InitSrAndSort();
        currentPlantOnHand.SetSrArrayMostFront();
        currentPlantOnHand.TranslationToDisable();
    }

    private void FollowCursor()
    {
        if (currentPlantOnHand == null)
            return;
        Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Zeroing z keeps the held plant on the 2D plane rather than at the camera's depth.
        _pos.z = 0;
        currentPlantOnHand.transform.position = _pos;
    }

    private void CreateTransparentPlant()
    {
        if (currentPlantOnHand != null)
        {
            Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The preview appears only when the cell accepts the plant and the cursor is within
            // 1.2 units of the cell position, so at 1.5 units the preview is removed even over an
            // allowed cell.
            Cell _targetCell = CellManager.Instance.GetCellByWorldPos(_pos);
            // Set Plant In Cell
            if (CanGrowPlantInCell(currentPlantOnHand, _targetCell) && Vector2.Distance(_pos, _targetCell.position) < 1.2f)
            {
                CreatePlantInCell(_targetCell);
            }
            else
            {
                if (plantInCell != null)
                {
                    plantInCell.PushSelfToPool();
                    plantInCell = null;
                }
                // A left click that fails the test puts the held plant back into the pool instead
                // of keeping it in hand.
                if (Input.GetMouseButtonDown(0))
                {
                    currentPlantOnHand.PushSelfToPool();
                    currentPlantOnHand = null;
                }
            }

            // Cancell Grow Plant
            CancellGrowPlant();
        }
    }

    private void CreatePlantInCell(Cell _targetCell)
    {
        // The preview is fetched once and afterwards only moved, so sliding between valid cells
        // reuses the same object.
        if (plantInCell == null)
        {
            plantInCell = PoolManager.Instance.GetObj(currentPlantOnHand.gameObject).GetComponent<Plant>();
            plantInCell.transform.position = _targetCell.position;
            plantInCell.transform.SetParent(PlantManager.Instance.transform);
            plantInCell.TranslationToDisable();
            plantInCell.SetSrArrayOpacity(0.6f);
            plantInCell.SetTransparentSrArraySort(_targetCell);
        }
        else
        {
            plantInCell.transform.position = _targetCell.position;
        }
        // GetMouseButton is true on every frame the button is held, not just the press frame, so
        // dragging with the button down plants on the first valid cell reached.
        if (Input.GetMouseButton(0))
        {
            FinishPlantGrow(_targetCell);
        }
    }

    /// <summary>
    /// Besides answering, it shows a level tip on the frame the left button goes down over a
    /// rejected cell, so calling it has visible side effects.
    /// </summary>
    public bool CanGrowPlantInCell(Plant _targetPlant, Cell _targetCell)
    {
        if (!_targetCell.canPlantOnCell)
            return false;
        if (!_targetCell.isUnlockCell)
            return false;
        // Each cell-type case may set this to true; a cell type with no case leaves it false.
        bool canGrow = false;
        // Can Grow In kind Cell
        switch (_targetCell.cellType)
        {
            case CellType.草地:
                if (_targetPlant.CanGrowInGrass)
                    canGrow = true;
                else if (_targetPlant.CanGrowInWater && Input.GetMouseButtonDown(0))
                    LevelTipManager.Instance.PleaseGrowInWater();
                break;
            // On water, a plant that cannot grow in water needs a vehicle already on the cell and
            // CanGrowOnLilyPad; without a vehicle, the tip asks for the lily first.
            case CellType.池水:
                if (_targetPlant.CanGrowInWater)
                    canGrow = true;
                else if (_targetCell.isHaveVehicleOnCell)
                {
                    if (_targetPlant.CanGrowOnLilyPad)
                        canGrow = true;
                    else if (Input.GetMouseButtonDown(0))
                        LevelTipManager.Instance.PleaseNotGrowInLilyPad();
                }
                else if (Input.GetMouseButtonDown(0))
                    LevelTipManager.Instance.PleaseGrowLilyFirst();
                break;
            // Bare land shows no tip; a flowerpot-capable plant also needs a vehicle already on
            // the cell.
            case CellType.裸地:
                if (_targetPlant.CanGrowInBareLand)
                    canGrow = true;
                else if (_targetCell.isHaveVehicleOnCell && _targetPlant.CanGrowOnFlowerpot)
                    canGrow = true;
                break;
        }
        // The checks from here can only clear canGrow, never set it.
        if (!_targetPlant.IsFitterTargetCell(_targetCell))
            canGrow = false;
        // Bowling plants are limited to cells with point.x up to 2, so a cell at x = 3 is rejected
        // and a click there shows the tip.
        if (_targetPlant.IsBowling && _targetCell.point.x > 2)
        {
            if (Input.GetMouseButtonDown(0))
            {
                LevelTipManager.Instance.PleaseGrowBowlingInTheLeft();
            }
            canGrow = false;
        }
        // A plant of type 底座植物 is refused when the cell already holds a plant whose
        // CanGrowOnBasePlant is false.
        if (_targetCell.isHavePlantOnCell && !_targetCell.CurrentPlantOnCell.CanGrowOnBasePlant && _targetPlant.plantCellType == PlantCellType.底座植物)
        {
            canGrow = false;
        }
        return canGrow;
    }

    public bool isGrowFromHand = false;
    private void FinishPlantGrow(Cell _targetCell)
    {
        // Set before InitPlant runs, so code reading it during that call sees true.
        isGrowFromHand = true;

        currentPlantOnHand.InitPlant(_targetCell);
        // The held plant itself becomes the planted one, so only the preview goes back to the
        // pool.
        currentPlantOnHand = null;
        plantInCell.PushSelfToPool();
        plantInCell = null;
    }

    private void CancellGrowPlant()
    {
        // Cancels on every frame the right button is down; the null check matters because planting
        // earlier in the same frame may already have emptied the hand.
        if (Input.GetMouseButton(1) && currentPlantOnHand != null)
        {
            currentPlantOnHand.PushSelfToPool();
            currentPlantOnHand = null;
            if (plantInCell != null)
            {
                plantInCell.PushSelfToPool();
                plantInCell = null;
            }
        }
    }
}
