/*
 * Decides what a bullet touching a collider has hit. For plant bullets it checks a zombie, then a
 * held shield, then an obstacle; for zombie bullets it checks the top plant. Shield and obstacle
 * damage is applied here, while a hit zombie is handed back to the caller to damage. A false
 * result means the bullet passes through.
 */
using UnityEngine;

/// <summary>
/// 子弹的击中判定：植物子弹打僵尸、僵尸的盾牌和障碍物，僵尸子弹打植物
/// </summary>
public static class BulletTarget
{
    /// <summary>
    /// 植物子弹碰到的目标。能打的僵尸交给子弹自己结算伤害；盾牌和障碍物在这里结算。
    /// 没有可打的目标时返回false，子弹穿过。
    /// </summary>
    public static bool HitZombieSide(Bullet _bullet, Collider2D _collision, out Zombie _zombie)
    {
        _zombie = null;

        // 僵尸
        Zombie zombie = _collision.GetComponent<Zombie>();
        if (zombie != null)
        {
            // Dying, charmed, jumping or undetectable zombies let the bullet pass, as do zombies
            // in another lane when the bullet is single-lane.
            if (!CanBeHit(_bullet, zombie)) return false;
            PlayHitSfx(zombie.bulletHitSfxType);
            _zombie = zombie;
            return true;
        }

        // 僵尸手中的盾牌，挡在僵尸身前
        ZombieShieldArmor shield = _collision.GetComponent<ZombieShieldArmor>();
        if (shield != null)
        {
            Zombie owner = shield.GetComponentInParent<Zombie>();
            // A shield counts as hit only if its owner could be hit. Charmed shields, and shields
            // with no zombie above them, let bullets through.
            if (shield.isBeCharmByZombie || owner == null || !CanBeHit(_bullet, owner)) return false;
            PlayHitSfx(shield.isToolIron ? BulletHitSfxType.铁质打击音效 : BulletHitSfxType.基础打击音效);
            shield.TakeDamage(_bullet.attackValue);
            // Returns true with _zombie still null, so callers must null-check it before dealing
            // damage.
            return true;
        }

        // 僵尸障碍物
        ZombieObstacle obstacle = _collision.GetComponent<ZombieObstacle>();
        // Obstacles without a birth cell are ignored, and single-lane bullets must match the
        // obstacle's row.
        if (obstacle != null && obstacle.bornCell != null && (!_bullet.isOnlyLine || obstacle.bornCell.point.y == _bullet.lineNum))
        {
            if (obstacle.isIron) AudioManager.Instance.PlayStrikeIronSfx();
            else AudioManager.Instance.PlayStrikeBagSfx();
            obstacle.TakeDamage(_bullet.attackValue);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 僵尸子弹碰到的植物：打中最上层的植物（南瓜头优先）
    /// </summary>
    public static bool HitPlant(Bullet _bullet, Collider2D _collision)
    {
        Plant plant = _collision.GetComponent<Plant>();
        if (plant == null || !plant.CanBeShoot || plant.currentCell == null) return false;
        if (_bullet.isOnlyLine && plant.currentCell.point.y != _bullet.lineNum) return false;

        // DamagePlant picks which plant takes the hit; a null result means there is nothing to
        // hit.
        Plant damagePlant = plant.DamagePlant();
        if (damagePlant == null) return false;
        AudioManager.Instance.PlayStrikeBaseSfx();
        damagePlant.TakeDamage(_bullet.attackValue);
        return true;
    }

    // 没有死亡、没有被魅惑、没有跳跃、能被检测到，单行子弹还要在同一行
    private static bool CanBeHit(Bullet _bullet, Zombie _zombie)
    {
        return !_zombie.isDying && !_zombie.isBeCharm && !_zombie.isJumping && _zombie.CanBeDetect()
            && (!_bullet.isOnlyLine || _zombie.currentCell.point.y == _bullet.lineNum);
    }

    private static void PlayHitSfx(BulletHitSfxType _bulletHitSfxType)
    {
        // Sound types not listed here play nothing.
        switch (_bulletHitSfxType)
        {
            case BulletHitSfxType.基础打击音效:
                AudioManager.Instance.PlayStrikeBaseSfx();
                break;
            case BulletHitSfxType.塑料打击音效:
                AudioManager.Instance.PlayStrikePlasticsSfx();
                break;
            case BulletHitSfxType.铁质打击音效:
                AudioManager.Instance.PlayStrikeIronSfx();
                break;
        }
    }

    /// <summary>
    /// 在子弹位置生成击中特效
    /// </summary>
    public static void CreateBoomEft(ParticleEft _boomEft, Vector3 _pos)
    {
        // Each effect is a fresh instance and is not drawn from the pool.
        ParticleEft boomEft = Object.Instantiate(_boomEft);
        boomEft.InitParticleEft(_pos);
    }
}
