/*
 * Moves a zombie-side projectile in a straight line each frame and, on the first trigger contact
 * that BulletTarget.HitPlant accepts, spawns a brown burst and removes itself. InitFootballBullet
 * must run first, since Update only applies the velocity it sets.
 */
using UnityEngine;

/// <summary>
/// 橄榄球子弹：僵尸扔出的子弹，打中第一个植物
/// </summary>
public class FootballBullet : Bullet
{
    public override BulletType bulletType => BulletType.橄榄球子弹;
    public override bool IsBelongToPlant => false;

    // 初始化橄榄球子弹
    public void InitFootballBullet(int _attackValue, Vector3 _createPos, float _speed, Vector3 _direction)
    {
        transform.SetParent(BulletManager.Instance.transform);
        attackValue = _attackValue;
        transform.position = _createPos;
        speedValue = _speed;
        // The direction is normalized so only speed sets the pace, e.g. direction (3,4) with speed
        // 2 gives velocity (1.2,1.6).
        bulletSpeed = _direction.normalized * _speed;
        isOnlyLine = false;
    }

    private void Update()
    {
        transform.position += (Vector3)(bulletSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!BulletTarget.HitPlant(this, collision)) return;
        CreateHitEffect();
        SelfDestroy();
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.brownBulletBoomEft, transform.position);
}
