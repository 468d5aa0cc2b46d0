/*
 * Relays animation events to the StarSeekerZombie on this object or a parent: switching to run
 * speed, starting and stopping movement, and death.
 */
using UnityEngine;

/// <summary>
/// 寻星僵尸动画触发器
/// </summary>
public class StarSeekerZombieAnimTrigger : MonoBehaviour
{
    private StarSeekerZombie seekerZombie;
    private void Awake()
    {
        seekerZombie = GetComponentInParent<StarSeekerZombie>();
    }

    private void AngryRun()
    {
        seekerZombie.SetRunSpeed();
    }

    private void Move()
    {
        seekerZombie.SetStartMove();
    }

    private void ShortStay()
    {
        seekerZombie.SetStopMove();
    }

    private void Die()
    {
        seekerZombie.Die();
    }
}
