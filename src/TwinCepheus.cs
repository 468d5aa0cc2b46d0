/*
 * Forward shooter whose volley size is shootNum, which outside code sets to 2 or 3 through
 * SetShootTwo and SetShootThree. JudgeShootUpdate starts the shot animation when a zombie lies
 * ahead in its row. The Shoot animation event fires the first star at once, fires the rest by
 * coroutines, then enters cooldown.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 双发仙王：场上植物总数为偶数时一次射三发，为奇数时射两发
/// </summary>
public class TwinCepheus : ShootPlant
{
    [Tooltip("射击点")] public Transform shootPointTransform;

    public override PlantType plantType => PlantType.双发仙王;

    /// <summary>
    /// 一次射击的子弹数
    /// </summary>
    public int shootNum = 2;

    public void SetShootTwo() => shootNum = 2;

    public void SetShootThree() => shootNum = 3;

    // 前方同行有僵尸时射击
    protected override void JudgeShootUpdate()
    {
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        Zombie targetZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);

        if (targetZombie == null) return;

        anim.SetTrigger("Shoot");
        // Blocks a second trigger while the shot animation plays.
        canShoot = false;
    }

    // 一发接一发地射出shootNum颗星星子弹
    public override void Shoot()
    {
        ShootStar();
        // Shots are 0.15 s apart: with shootNum 3, stars leave at 0, 0.15 and 0.3 s; with 1 or
        // less only the first fires.
        for (int i = 1; i < shootNum; i++) StartCoroutine(DelayShoot(0.15f * i));

        CdEnter();
        AudioManager.Instance.PlayShootSfx();
    }

    private IEnumerator DelayShoot(float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        ShootStar();
    }

    private void ShootStar()
    {
        BasicStarBullet bullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.starBullet).GetComponent<BasicStarBullet>();
        // A delayed star reads the shoot point and the row when it fires, not when Shoot ran.
        bullet.InitStarBullet(attackValue, shootPointTransform.position, new Vector2(bulletSpeedValue, 0f), true, currentCell.point.y, shadow.transform.position.y);
    }
}
