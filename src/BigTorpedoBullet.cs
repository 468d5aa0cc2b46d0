/// <summary>
/// 大型鱼雷子弹：舰莲双鱼不时发射的大鱼雷
/// </summary>
public class BigTorpedoBullet : TorpedoBullet
{
    /// <summary>
    /// Only the reported bullet type differs; all other behaviour comes from TorpedoBullet.
    /// </summary>
    public override BulletType bulletType => BulletType.大型鱼雷子弹;
}
