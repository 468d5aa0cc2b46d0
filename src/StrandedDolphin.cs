/*
 * The dolphin left behind by the dolphin rider; its death keeps the base effect and adds the
 * rider's jump sound.
 */
using UnityEngine;

/// <summary>
/// 搁浅的海豚 -- 骑乘海豚僵尸的骑乘物
/// </summary>
public class StrandedDolphin : ZombieObstacle
{
    public override ZombieObstacleType zombieObstacleType => ZombieObstacleType.搁浅海豚;

    protected override void DieEffect()
    {
        base.DieEffect();
        AudioManager.Instance.PlayDolphinRideZombieJumpSfx();
    }
}
