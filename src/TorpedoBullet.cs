/*
 * Row-locked projectile. InitTorpedoBullet sets damage, position, velocity and its row with
 * isOnlyLine on, and each frame it moves by that velocity. On the first accepted zombie-side
 * contact it deals damage, places a pooled explosion effect and removes itself.
 */
using UnityEngine;

/// <summary>
/// 鱼雷子弹：舰莲双鱼沿所在行发射，打中第一个目标时炸开
/// </summary>
public class TorpedoBullet : Bullet
{
    public override BulletType bulletType => BulletType.鱼雷子弹;

    // 初始化鱼雷子弹
    public void InitTorpedoBullet(int _attackValue, Vector3 _createPos, Vector2 _bulletSpeed, int _lineNum)
    {
        transform.SetParent(BulletManager.Instance.transform);
        attackValue = _attackValue;
        transform.position = _createPos;
        bulletSpeed = _bulletSpeed;
        isOnlyLine = true;
        lineNum = _lineNum;
    }

    private void Update()
    {
        transform.position += (Vector3)(bulletSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!BulletTarget.HitZombieSide(this, collision, out Zombie zombie)) return;
        // A contact with no zombie still explodes and removes the torpedo.
        if (zombie != null) zombie.TakeDamage(attackValue);
        CreateHitEffect();
        SelfDestroy();
    }

    protected override void CreateHitEffect()
    {
        // The explosion is taken from the pool and placed here, rather than made through
        // CreateBoomEft.
        TorpedoBoomEft boomEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.torpedoBoomEft).GetComponent<TorpedoBoomEft>();
        boomEft.InitEft(transform.position);
    }
}
