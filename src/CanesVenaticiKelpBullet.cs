/*
 * A homing bullet: each frame it moves toward its target zombie and tangles it into water on
 * arrival. If the target is gone first, the bullet removes itself.
 */
using UnityEngine;

/// <summary>
/// 猎犬水草子弹：追上目标僵尸，把它缠进水底
/// </summary>
public class CanesVenaticiKelpBullet : Bullet
{
    private Zombie targetZombie;

    public override BulletType bulletType => BulletType.猎犬水草子弹;

    // 初始化猎犬水草子弹
    public void InitCanesVenaticiKelpBullet(Vector3 _createPos, float _speed, Zombie _targetZombie)
    {
        transform.SetParent(BulletManager.Instance.transform);
        transform.position = _createPos;
        speedValue = _speed;
        targetZombie = _targetZombie;
    }

    private void Update()
    {
        // The target may have died or been pooled on the way.
        if (targetZombie == null || !targetZombie.gameObject.activeSelf || targetZombie.isDying)
        {
            SelfDestroy();
            return;
        }

        // MoveTowards never passes the target, so each frame's step is at most the speed times the
        // frame time.
        transform.position = Vector2.MoveTowards(transform.position, targetZombie.transform.position, speedValue * Time.deltaTime);
        // Within 0.1 units counts as arrival. The hit effect is created before SelfDestroy, at the
        // bullet's final position.
        if (Vector2.Distance(transform.position, targetZombie.transform.position) < 0.1f)
        {
            targetZombie.BeTangleToWater();
            CreateHitEffect();
            SelfDestroy();
        }
    }

    protected override void ResetState()
    {
        // Dropping the target keeps a reused bullet from homing in on an old zombie.
        targetZombie = null;
    }

    protected override void CreateHitEffect() => BulletTarget.CreateBoomEft(GameManager.Instance.GameConf.greenBulletBoomEft, transform.position);
}
