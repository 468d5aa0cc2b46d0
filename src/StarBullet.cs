/*
 * Base for star projectiles. InitStarBullet resets position, velocity, row settings and the
 * LibraWood mark, and Update then moves the bullet by bulletSpeed each frame. On the first
 * zombie-side contact that BulletTarget accepts, HitZombie deals damage, a burst spawns and the
 * bullet is removed. Subclasses override HitZombie, Update or the burst to change the effect.
 */
using UnityEngine;

/// <summary>
/// 星星类子弹：沿速度直线飞行，打中第一个目标后回收
/// </summary>
public class StarBullet : Bullet
{
    [Header("星星类子弹")]
    [Tooltip("默认攻击力")]
    public int defaultAttackValue = 20;
    [Tooltip("能否被天秤树桩转化")]
    public bool canBeTransToOtherBullet = true;
    [HideInInspector]
    public LibraWood haveBeTransByTheLibraWood;

    public int DefaultAttackValue => defaultAttackValue;

    // 初始化星星子弹
    public void InitStarBullet(int _attackValue, Vector3 _createPos, Vector2 _bulletSpeed, bool _isOnlyLine, int _lineNum, float _shadowPosY)
    {
        // Parented under BulletManager so its bounds sweep can clear the bullet.
        transform.SetParent(BulletManager.Instance.transform);
        attackValue = _attackValue;
        transform.position = _createPos;
        bulletSpeed = _bulletSpeed;
        isOnlyLine = _isOnlyLine;
        lineNum = _lineNum;
        // Cleared at each init, so a reused bullet does not keep the mark from its previous
        // flight.
        haveBeTransByTheLibraWood = null;
        // The shadow takes the bullet's x but the shooter's ground y, so it is drawn below the
        // bullet.
        if (bulletShadow != null) bulletShadow.transform.position = new Vector3(_createPos.x, _shadowPosY);
    }

    protected virtual void Update()
    {
        transform.position += (Vector3)(bulletSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!BulletTarget.HitZombieSide(this, collision, out Zombie zombie)) return;
        if (zombie != null) HitZombie(zombie);
        CreateHitEffect();
        SelfDestroy();
    }

    // 对打中的僵尸造成伤害
    protected virtual void HitZombie(Zombie _zombie)
    {
        _zombie.TakeDamage(attackValue);
    }
}
