/*
 * Relays animation events to the DolphinRiderZombie on this object or a parent, with one zombie
 * call per handler. The events cover switching the dolphin between hand and ride, entering and
 * dashing in water, jumping into water or to a target cell, moving, stopping and death.
 */
using UnityEngine;

/// <summary>
/// 海豚骑行僵尸动画触发器
/// </summary>
public class DolphinRiderZombieAnimTrig : MonoBehaviour
{
    private DolphinRiderZombie dolphinRiderZombie;

    private void Awake()
    {
        dolphinRiderZombie = GetComponentInParent<DolphinRiderZombie>();
    }

    private void SwitchHandDolphin() => dolphinRiderZombie.SwitchHandDophin();
    private void SwitchRideDolphin() => dolphinRiderZombie.SwitchRideDophin();
    private void EnterWater() => dolphinRiderZombie.EnterWater();
    private void DashInWater() => dolphinRiderZombie.DashInWater();
    private void NormalMove() => dolphinRiderZombie.NormalMove();
    private void StartMove() => dolphinRiderZombie.SetStartMove();
    /// <summary>
    /// ShortStary maps to SetStopMove, the same call the other triggers bind to ShortStay.
    /// </summary>
    private void ShortStary() => dolphinRiderZombie.SetStopMove();
    private void JumpToWater() => dolphinRiderZombie.JumpToWater();
    private void JumpToTargetCell() => dolphinRiderZombie.JumpToTargetCell();
    private void EndJump() => dolphinRiderZombie.EndJump();
    private void Die() => dolphinRiderZombie.Die();
}
