/*
 * Runs a flag-bearer basic zombie whose animation speed is varied ±5% around 1 and whose move
 * speed is 1.2 times the base, stored as its default.
 */
using UnityEngine;

public class FlagZombie : BasicZombie
{
    public override ZombieType zombieType => ZombieType.旗帜僵尸;

    /// <summary>
    /// 初始化动画
    /// </summary>
    protected override void InitAnim()
    {
        defaultAnimSpeed = 1 + Random.Range(-0.05f, 0.05f);
        anim.speed = defaultAnimSpeed;
    }

    protected override void InitMoveSpeed()
    {
        base.InitMoveSpeed();
        moveSpeed *= 1.2f;
        defaultMoveSpeed = moveSpeed;
    }
}
