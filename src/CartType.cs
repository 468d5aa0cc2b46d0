/// <summary>
/// 小推车类型
/// </summary>
public enum CartType
{
    草地小推车,
    泳池清理车,
    屋顶小推车
}
