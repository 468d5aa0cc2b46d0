/// <summary>
/// 气泡子弹：大熊菇喷出的穿透气泡，沿途每个目标各打一次，飞出射程后破掉
/// </summary>
public class BubbleBullet : WhiteSpikeBullet
{
    /// <summary>
    /// Only the type and the hit effect differ from WhiteSpikeBullet; the purple burst marks each
    /// hit.
    /// </summary>
    public override BulletType bulletType => BulletType.气泡子弹;

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.purpleBulletBoomEft, transform.position);
}
