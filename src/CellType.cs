/// <summary>
/// 格子类型
/// </summary>
public enum CellType
{
    草地,
    池水,
    裸地
}
