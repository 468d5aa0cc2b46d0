/// <summary>
/// 当前血量状态
/// </summary>
public enum CurrentHpState
{
    满血状态,
    半血状态,
    残血状态
}
