/*
 * Lets the animator on a child object call the parent CapricornCactus's normal shot and its raised
 * shot from highShootPoint.
 */
using UnityEngine;

// 摩羯仙人动画触发器
public class CapricornCactusAnimTrigger : MonoBehaviour
{
    private CapricornCactus capricornCactus;

    private void Awake()
    {
        capricornCactus = GetComponentInParent<CapricornCactus>();
    }

    private void Shoot()
    {
        capricornCactus.Shoot();
    }

    private void HighShoot()
    {
        capricornCactus.ExtendShoot();
    }
}
