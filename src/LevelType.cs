/// <summary>
/// 关卡类型
/// </summary>
public enum LevelType
{
    正常游戏,
    传送带游戏,
    种子雨游戏,
    斗转星移游戏,
    锁定卡片游戏
}
