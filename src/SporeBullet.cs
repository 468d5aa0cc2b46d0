/*
 * Straight-line spore projectile. Init sets damage, position, a velocity along the normalized
 * direction and its row settings, and each frame it moves by that velocity. On the first accepted
 * zombie-side contact it calls HitZombie, spawns a purple burst and removes itself. Subclasses
 * extend HitZombie to add effects after the base damage.
 */
using UnityEngine;

/// <summary>
/// 孢子子弹
/// </summary>
public class SporeBullet : Bullet
{
    public override BulletType bulletType => BulletType.孢子子弹;

    // 初始化孢子子弹
    public void InitSporeBullet(int _attackValue, Vector3 _createPos, float _speed, Vector3 _direction, bool _isOnlyLine, int _lineNum)
    {
        attackValue = _attackValue;
        transform.position = _createPos;
        speedValue = _speed;
        bulletSpeed = _direction.normalized * _speed;
        isOnlyLine = _isOnlyLine;
        lineNum = _lineNum;
    }

    private void Update()
    {
        transform.position += (Vector3)(bulletSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!BulletTarget.HitZombieSide(this, collision, out Zombie zombie)) return;
        // A contact with no zombie still bursts and removes the bullet.
        if (zombie != null) HitZombie(zombie);
        CreateHitEffect();
        SelfDestroy();
    }

    protected virtual void HitZombie(Zombie _zombie)
    {
        _zombie.TakeDamage(attackValue);
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.purpleBulletBoomEft, transform.position);
}
