/// <summary>
/// 火箭子弹：金箭经天秤树桩点燃，烧伤僵尸
/// </summary>
public class FireArrowBullet : StarBullet
{
    public override BulletType bulletType => BulletType.火箭子弹;

    /// <summary>
    /// Fire damage replaces the star bullet's normal hit on a zombie.
    /// </summary>
    protected override void HitZombie(Zombie _zombie) => _zombie.TakeFireDamage(attackValue);

    /// <summary>
    /// Uses the red burst, the same one as the other fire bullets.
    /// </summary>
    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.redBulletBoomEft, transform.position);
}
