/// <summary>
/// 星焰子弹：星星子弹穿过天炉后变成，烧伤僵尸
/// </summary>
public class StarFlameBullet : StarBullet
{
    public override BulletType bulletType => BulletType.星焰子弹;

    /// <summary>
    /// Damage goes only through TakeFireDamage; the base TakeDamage is not called on top of it.
    /// </summary>
    protected override void HitZombie(Zombie _zombie) => _zombie.TakeFireDamage(attackValue);

    /// <summary>
    /// Hits show a red burst.
    /// </summary>
    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.redBulletBoomEft, transform.position);
}
