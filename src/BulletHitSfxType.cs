/// <summary>
/// 子弹击中音效类型
/// </summary>
public enum BulletHitSfxType
{
    基础打击音效,
    塑料打击音效,
    铁质打击音效
}
