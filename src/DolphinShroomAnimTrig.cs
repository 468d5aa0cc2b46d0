/*
 * Forwards the Shoot animation event from the child animator to the parent DolphinShroom's Shoot.
 */
using UnityEngine;

public class DolphinShroomAnimTrig : MonoBehaviour {
    private DolphinShroom dolphinShroom;
    private void Awake() {
        dolphinShroom = GetComponentInParent<DolphinShroom>();
    }

    private void Shoot() => dolphinShroom.Shoot();
}
