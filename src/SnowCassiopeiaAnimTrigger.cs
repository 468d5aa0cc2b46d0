/*
 * Forwards the shoot animation event from a child object to the parent SnowCassiopeia's Shoot.
 */
using UnityEngine;

// 寒冰仙后动画触发器
public class SnowCassiopeiaAnimTrigger : MonoBehaviour
{
    private SnowCassiopeia snowCassiopeia;

    private void Start()
    {
        snowCassiopeia = GetComponentInParent<SnowCassiopeia>();
    }

    private void Shoot()
    {
        snowCassiopeia.Shoot();
    }
}
