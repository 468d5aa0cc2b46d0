/*
 * A piercing bullet: it moves in a straight line at its set velocity every frame. Every
 * zombie-side collider it enters takes its attack value once and gets a white air burst at the
 * bullet's position. Nothing in this class removes it on a hit.
 */
using UnityEngine;

/// <summary>
/// 白灵尖刺子弹：穿透，沿途每个目标各打一次
/// </summary>
public class WhiteSpikeBullet : Bullet
{
    public override BulletType bulletType => BulletType.白灵尖刺子弹;

    // 初始化穿透子弹
    public void InitSpikeBullet(int _attackValue, Vector3 _createPos, Vector2 _bulletSpeed, bool _isOnlyLine, int _lineNum)
    {
        transform.SetParent(BulletManager.Instance.transform);
        attackValue = _attackValue;
        transform.position = _createPos;
        bulletSpeed = _bulletSpeed;
        isOnlyLine = _isOnlyLine;
        lineNum = _lineNum;
    }

    protected virtual void Update()
    {
        transform.position += (Vector3)(bulletSpeed * Time.deltaTime);
    }

    // A trigger enters once per overlap, so each target is hit once as the spike passes through.
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!BulletTarget.HitZombieSide(this, collision, out Zombie zombie)) return;
        // HitZombieSide can report a hit with no zombie; the burst still plays then, and only the
        // damage is skipped.
        if (zombie != null) HitZombie(zombie);
        CreateHitEffect();
    }

    protected virtual void HitZombie(Zombie _zombie)
    {
        _zombie.TakeDamage(attackValue);
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.whiteAirEft, transform.position);
}
