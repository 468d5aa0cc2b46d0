/*
 * Relays the shoot animation event from a child object to the parent PeaShooter's Shoot.
 */
using UnityEngine;

// 平方射手动画触发器
public class PeaShooterAnimationTrigger : MonoBehaviour
{
    private PeaShooter peaShooter;

    private void Start()
    {
        peaShooter = GetComponentInParent<PeaShooter>();
    }

    public void Shoot()
    {
        peaShooter.Shoot();
    }
}
