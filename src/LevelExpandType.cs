/// <summary>
/// 关卡拓展类型
/// </summary>
public enum LevelExpandType
{
    纯游戏,
    包含卷草皮
}
