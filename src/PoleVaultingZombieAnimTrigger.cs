/*
 * Relays animation events to the PoleVaultingZombie on this object or a parent: ending the jump,
 * jumping to the target cell, starting and stopping movement, and death.
 */
using UnityEngine;

/// <summary>
/// 撑杆跳僵尸动画触发器
/// </summary>
public class PoleVaultingZombieAnimTrigger : MonoBehaviour
{
    private PoleVaultingZombie poleVaultingZombie;
    private void Awake()
    {
        poleVaultingZombie = GetComponentInParent<PoleVaultingZombie>();
    }

    private void EndJump()
    {
        poleVaultingZombie.EndJump();
    }

    private void JumpToTargetCell()
    {
        poleVaultingZombie.JumpToTargetCell();
    }

    private void Move()
    {
        poleVaultingZombie.SetStartMove();
    }

    private void ShortStay()
    {
        poleVaultingZombie.SetStopMove();
    }

    private void Die()
    {
        poleVaultingZombie.Die();
    }
}
