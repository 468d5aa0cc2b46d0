/// <summary>
/// 卡片类型
/// </summary>
public enum CardType
{
    正常卡片,
    传送带卡片,
    掉落卡片
}
