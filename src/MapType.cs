/// <summary>
/// 地图类型
/// </summary>
public enum MapType
{
    陆地地图
}
