/// <summary>
/// 植物所占格子类型
/// </summary>
public enum PlantCellType
{
    正中植物,
    底座植物,
    南瓜头植物,
    咖啡豆植物
}
