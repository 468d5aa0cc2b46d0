/// <summary>
/// 星星子弹
/// </summary>
public class BasicStarBullet : StarBullet
{
    public override BulletType bulletType => BulletType.星星子弹;

    /// <summary>
    /// The hit effect reuses the yellow burst, the same one the gold arrow uses.
    /// </summary>
    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.yellowBulletBoomEft, transform.position);
}
