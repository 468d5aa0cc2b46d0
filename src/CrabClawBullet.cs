/*
 * A claw that flies in a straight line: init sets its damage, lane rule and velocity, Update moves
 * it each frame, and the first valid hit deals damage and removes it, so it never pierces.
 */
using UnityEngine;

/// <summary>
/// 蟹钳子弹：巨蟹坚果保龄球第一次撞击后飞出的蟹钳
/// </summary>
public class CrabClawBullet : Bullet
{
    public override BulletType bulletType => BulletType.蟹钳子弹;

    // 初始化蟹钳子弹
    public void InitCrabClawBullet(int _attackValue, Vector3 _createPos, float _speed, Vector3 _direction, bool _isOnlyLine, int _lineNum)
    {
        transform.SetParent(BulletManager.Instance.transform);
        attackValue = _attackValue;
        transform.position = _createPos;
        speedValue = _speed;
        // The direction is normalised so that only the speed sets the pace; for example, direction
        // (3,4) with speed 2 gives (1.2,1.6).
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
        // Shield and obstacle hits return no zombie, because their damage was already dealt in
        // HitZombieSide.
        if (zombie != null) zombie.TakeDamage(attackValue);
        CreateHitEffect();
        SelfDestroy();
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.redBulletBoomEft, transform.position);
}
