/// <summary>
/// 狮子花状态
/// </summary>
public enum LeoFlowerState
{
    待机状态,
    攻击状态,
    吞咽状态,
    咀嚼状态
}
