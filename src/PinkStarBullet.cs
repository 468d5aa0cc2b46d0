/*
 * Homing projectile. Every frame it re-aims at the nearest zombie that ZombieManager reports,
 * keeping the speed given at init. On the first zombie-side contact it deals damage, spawns a pink
 * burst and removes itself.
 */
using UnityEngine;

/// <summary>
/// 粉色星星子弹：追踪离自己最近的僵尸
/// </summary>
public class PinkStarBullet : Bullet
{
    [Tooltip("默认速度")]
    public float defaultSpeed = 6f;

    public override BulletType bulletType => BulletType.粉色星星子弹;

    // 初始化追踪子弹
    public void InitTraceBullet(int _attackValue, Vector3 _createPos, float _speed, Vector3 _direction)
    {
        transform.SetParent(BulletManager.Instance.transform);
        attackValue = _attackValue;
        transform.position = _createPos;
        speedValue = _speed;
        bulletSpeed = _direction.normalized * _speed;
        isOnlyLine = false;
    }

    private void Update()
    {
        // Turns towards the nearest zombie each frame; with none it flies straight on.
        Zombie target = ZombieManager.Instance.GetNearestZombieByPosMinDistance(transform.position);
        // Re-aims at full speed each frame, e.g. speedValue 6 toward a zombie at offset (3,4)
        // gives velocity (3.6,4.8).
        if (target != null) bulletSpeed = (target.transform.position - transform.position).normalized * speedValue;
        transform.position += (Vector3)(bulletSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!BulletTarget.HitZombieSide(this, collision, out Zombie zombie)) return;
        // HitZombieSide can accept a contact that has no zombie; the bullet then still bursts and
        // is removed, but deals no damage.
        if (zombie != null) zombie.TakeDamage(attackValue);
        CreateHitEffect();
        SelfDestroy();
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.pinkBulletBoomEft, transform.position);
}
