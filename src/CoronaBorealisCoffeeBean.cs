/// <summary>
/// 北冕咖啡：种在植物上，动画结束时唤醒格子上沉睡的蘑菇，然后自身消失
/// </summary>
public class CoronaBorealisCoffeeBean : Plant
{
    public override PlantType plantType { get => PlantType.北冕咖啡; }
    public override PlantCellType plantCellType { get => PlantCellType.咖啡豆植物; }

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);
        // Starts the wake animation; the animation's event calls AwakePlant through the trigger on
        // the child object.
        anim.SetTrigger("AwakeTrig");
        AudioManager.Instance.PlayCoffeeBeanSfx();
    }

    // 唤醒格子上的植物（动画事件）
    public void AwakePlant()
    {
        Plant plant = currentCell.CurrentPlantOnCell;
        // Only a sleeping plant is woken. Either way the bean then dies, so it never stays on the
        // cell.
        if (plant != null && plant.isSleep)
        {
            plant.TranslationToAwake();
            plant.AwakeAnim();
            AudioManager.Instance.PlayAwakeSfx();
        }

        Die();
    }
}
