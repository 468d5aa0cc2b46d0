/*
 * Forwards the Shoot and ConfirmNextStarBullet animation events to the parent SpaceAvocado, which
 * it caches in Start.
 */
using UnityEngine;

public class SpaceAvocadoAnimTrig : MonoBehaviour
{
    private SpaceAvocado spaceAvocado;

    private void Start()
    {
        spaceAvocado = GetComponentInParent<SpaceAvocado>();
    }

    private void Shoot() => spaceAvocado.Shoot();
    
    private void ConfirmNextStarBullet() => spaceAvocado.ConfirmStarBulletType();
}
