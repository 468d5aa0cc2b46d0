/*
 * Relays animation events to the SnorkelZombie on this object or a parent, with one call each:
 * entering or jumping into water, going under or floating up, moving, stopping and death.
 */
using UnityEngine;

/// <summary>
/// 潜水僵尸动画触发器
/// </summary>
public class SnorkelZombieAnimTrig : MonoBehaviour
{
    private SnorkelZombie snorkelZombie;

    private void Awake()
    {
        snorkelZombie = GetComponentInParent<SnorkelZombie>();
    }

    private void EnterWater() => snorkelZombie.EnterWater();
    private void Move() => snorkelZombie.SetStartMove();
    private void ShortStay() => snorkelZombie.SetStopMove();
    private void JumpToWater() => snorkelZombie.JumpToWater();
    private void DoUnderWater() => snorkelZombie.DoUnderWater();
    private void DoFloatWater() => snorkelZombie.DoFloatWater();
    private void Die() => snorkelZombie.Die();
}
