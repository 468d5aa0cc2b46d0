/// <summary>
/// 双鱼莲叶：只能种在池水上的底座植物，陆地植物可以种在它上面
/// </summary>
public class PiscesLilyPad : Plant
{
    public override PlantType plantType { get => PlantType.双鱼莲叶; }
    public override PlantCellType plantCellType { get => PlantCellType.底座植物; }

    /// <summary>
    /// Water only: planting on grass is refused and planting on water is allowed.
    /// </summary>
    public override bool CanGrowInGrass => false;
    public override bool CanGrowInWater => true;
}
