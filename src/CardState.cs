/// <summary>
/// 卡片状态
/// </summary>
public enum CardState
{
    静默状态,
    冷却状态,
    星光不足状态,
    可种植状态
}
