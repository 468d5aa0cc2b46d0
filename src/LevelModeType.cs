/// <summary>
/// 关卡模式类型
/// </summary>
public enum LevelModeType
{
    冒险模式,
    挑战模式,
    迷你游戏
}
