/*
 * Forwards the FreezeAllZombie animation event to the VirgoShroom on a parent, found once in
 * Awake.
 */
using UnityEngine;

// 处女菇动画触发器
public class VirgoShroomAnimTrig : MonoBehaviour
{
    private VirgoShroom virgoShroom;

    private void Awake()
    {
        virgoShroom = GetComponentInParent<VirgoShroom>();
    }

    private void FreezeAllZombie() => virgoShroom.FreezeAllZombie();
}
