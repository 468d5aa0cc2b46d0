/*
 * Attack plant with a shooting gate: while enabled and awake, each frame calls JudgeShootUpdate
 * only if canShoot is true. Nothing here sets canShoot to false, so subclasses close the gate.
 * CdEnter reopens it after the cooldown.
 */
using System.Collections;
using UnityEngine;

public class ShootPlant : AttackPlant
{
    [Header("射击类植物")]
    [Tooltip("射击cd")] public float shooterCdSeconds = 1.4f;
    [Tooltip("子弹速度")] public float bulletSpeedValue = 5f;

    protected bool canShoot = true;

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);

        // 重置射击状态
        canShoot = true;
    }

    protected override void EnableAwakeUpdate()
    {
        base.EnableAwakeUpdate();

        // 射击流程
        ShootUpdate();
    }

    // 射击主流程
    protected virtual void ShootUpdate()
    {
        if (canShoot)
        {
            JudgeShootUpdate();
        }
    }

    // 判断射击
    protected virtual void JudgeShootUpdate()
    {

    }

    // 射击
    public virtual void Shoot() { }

    // 冷却
    public void CdEnter()
    {
        StartCoroutine(Cding());
    }

    IEnumerator Cding()
    {
        // Adds jitter of ±0.05 s: the default 1.4 gives a wait between 1.35 and 1.45 seconds.
        yield return new WaitForSeconds(shooterCdSeconds + Random.Range(-0.05f, 0.05f));
        canShoot = true;
    }
}
