/// <summary>
/// 月灵子弹：月灵水瓶发射的穿透子弹
/// </summary>
public class MoonElfBullet : WhiteSpikeBullet
{
    public override BulletType bulletType => BulletType.月灵子弹;

    /// <summary>
    /// Only the type tag and the burst prefab differ here; movement and hit handling stay with
    /// WhiteSpikeBullet.
    /// </summary>
    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.moonElfBulletBoomEft, transform.position);
}
