/*
 * Relays animation events to the DancingZombie on this object or a parent. Each handler is a
 * parameterless private method that calls exactly one zombie method, covering calling, stepping,
 * moving, stopping and death.
 */
using UnityEngine;

/// <summary>
/// 舞王僵尸动画触发器
/// </summary>
public class DancingZombieAnimTrigger : MonoBehaviour
{
    private DancingZombie dancingZombie;
    private void Awake()
    {
        dancingZombie = GetComponentInParent<DancingZombie>();
    }

    private void CallZombie() => dancingZombie.CallZombie();
    private void EnterCall() => dancingZombie.EnterCallState();
    private void EnterStep() => dancingZombie.EnterStepState();
    private void EnterMove() => dancingZombie.EnterMoveState();
    private void ExitCall() => dancingZombie.ExitCallState();
    private void DoMove()
    {
        dancingZombie.SetStartMove();
    }
    private void ShortStay()
    {
        dancingZombie.SetStopMove();
    }
    private void Die() => dancingZombie.Die();
}
