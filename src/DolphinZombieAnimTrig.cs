/*
 * Relays two animation events to the DolphinZombie on this object or a parent: firing a sound wave
 * and dying.
 */
using UnityEngine;

/// <summary>
/// 海豚僵尸动画触发器
/// </summary>
public class DolphinZombieAnimTrig : MonoBehaviour
{
    private DolphinZombie dolphinZombie;
    private void Awake()
    {
        dolphinZombie = GetComponentInParent<DolphinZombie>();
    }

    private void ShootSoundWave() => dolphinZombie.ShootSoundWave();
    private void Die() => dolphinZombie.Die();
}
