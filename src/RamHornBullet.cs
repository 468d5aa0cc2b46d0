/*
 * Bouncing projectile. It flies straight, and each accepted zombie hit deals damage and turns it
 * toward the zombie nearest the one just hit. It is removed when a contact has no zombie, when no
 * other zombie exists, or when its bounces run out. InitCatapultBullet refills the bounce count at
 * each launch.
 */
using UnityEngine;

/// <summary>
/// 羊角子弹：弹射类子弹，打中僵尸后弹向离它最近的另一只僵尸
/// </summary>
public class RamHornBullet : Bullet
{
    [Tooltip("弹射次数")]
    public int catapultNum = 3;
    private int currentCatapultNum;

    public override BulletType bulletType => BulletType.羊角子弹;

    // 初始化弹射子弹
    public void InitCatapultBullet(int _attackValue, Vector3 _createPos, float _speed, Vector3 _direction)
    {
        attackValue = _attackValue;
        transform.position = _createPos;
        speedValue = _speed;
        bulletSpeed = _direction.normalized * _speed;
        isOnlyLine = false;
        // With catapultNum 3 a bullet can damage up to four zombies: the first hit plus three
        // redirected ones, the fourth finding the count at 0.
        currentCatapultNum = catapultNum;
    }

    private void Update()
    {
        transform.position += (Vector3)(bulletSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!BulletTarget.HitZombieSide(this, collision, out Zombie zombie)) return;
        // The burst is drawn on every accepted contact, including bounces that keep the bullet
        // alive.
        CreateHitEffect();
        if (zombie == null)
        {
            SelfDestroy();
            return;
        }

        zombie.TakeDamage(attackValue);
        Zombie nextZombie = ZombieManager.Instance.GetNearestZombieByZombiePosMinDistance(zombie);
        if (currentCatapultNum <= 0 || nextZombie == null)
        {
            SelfDestroy();
            return;
        }
        currentCatapultNum--;
        // Aims from the bullet's current spot, not from the zombie it hit, at its launch speed.
        bulletSpeed = (nextZombie.transform.position - transform.position).normalized * speedValue;
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.brownBulletBoomEft, transform.position);
}
