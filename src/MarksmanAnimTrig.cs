/*
 * Forwards the shoot animation event to the parent Marksman, which it caches in Start.
 */
using UnityEngine;

public class MarksmanAnimTrig : MonoBehaviour
{
    private Marksman marksman;
    private void Start()
    {
        marksman = GetComponentInParent<Marksman>();
    }

    private void Shoot()
    {
        marksman.Shoot();
    }
}
