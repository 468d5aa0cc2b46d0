/*
 * Forwards animation events to the BackUpDancerZombie found on this object or a parent, with each
 * handler calling exactly one zombie method.
 */
using UnityEngine;

/// <summary>
/// 伴舞僵尸动画触发器
/// </summary>
public class BackUpDancerZombieAnimTrig : MonoBehaviour
{
    private BackUpDancerZombie backUpDancerZombie;
    private void Awake()
    {
        // Looked up once in Awake, and every handler below relies on it having been found.
        backUpDancerZombie = GetComponentInParent<BackUpDancerZombie>();
    }

    private void EnterStep() => backUpDancerZombie.EnterStep();
    private void EnterMove() => backUpDancerZombie.EnterMove();
    private void DoMove() => backUpDancerZombie.SetStartMove();
    private void ShortStay() => backUpDancerZombie.SetStopMove();
    private void Die() => backUpDancerZombie.Die();
}
