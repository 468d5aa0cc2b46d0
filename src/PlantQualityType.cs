/// <summary>
/// 植物品质类型
/// </summary>
public enum PlantQualityType
{
    基础植物,
    稀有植物,
    随机植物
}
