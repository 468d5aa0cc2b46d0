/*
 * Relays the attack animation event from a child object to the parent CanisMinorSpikeweed's
 * AttackZombie.
 */
using UnityEngine;

// 小犬地刺动画触发器
public class CanisMinorSpikeweedAnimTrig : MonoBehaviour
{
    private CanisMinorSpikeweed spikeweed;

    private void Awake()
    {
        spikeweed = GetComponentInParent<CanisMinorSpikeweed>();
    }

    private void Attack() => spikeweed.AttackZombie();
}
