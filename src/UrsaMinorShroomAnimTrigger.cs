/*
 * Forwards the shoot animation event from a child object to the parent UrsaMinorShroom's Shoot.
 */
using UnityEngine;

// 小熊菇动画触发器
public class UrsaMinorShroomAnimTrigger : MonoBehaviour
{
    private UrsaMinorShroom ursaMinorShroom;

    private void Awake()
    {
        ursaMinorShroom = GetComponentInParent<UrsaMinorShroom>();
    }

    private void Shoot()
    {
        ursaMinorShroom.Shoot();
    }
}
