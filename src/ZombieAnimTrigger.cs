/*
 * A generic relay of move, stop and death animation events to the Zombie on this object or a
 * parent, with Awake and Die open to subclasses.
 */
using UnityEngine;

/// <summary>
/// 僵尸动画触发器基类
/// </summary>
public class ZombieAnimTrigger : MonoBehaviour
{
    private Zombie zombie;

    protected virtual void Awake()
    {
        zombie = GetComponentInParent<Zombie>();
    }

    private void Move()
    {
        zombie.SetStartMove();
    }

    private void ShortStay()
    {
        zombie.SetStopMove();
    }

    protected void Die()
    {
        zombie.Die();
    }
}
