/*
 * Forwards the parameterless Shoot and ProduceStarLight events to the AriesCarambola on this
 * object or a parent, which it caches in Awake.
 */
using UnityEngine;

public class AriesCarambolaAnimTrigger : MonoBehaviour
{
    private AriesCarambola ariesCarambola;

    private void Awake()
    {
        ariesCarambola = GetComponentInParent<AriesCarambola>();
    }

    private void Shoot()
    {
        ariesCarambola.ShootBullet();
    }

    private void ProduceStarLight()
    {
        ariesCarambola.ProduceStarLight();
    }
}
