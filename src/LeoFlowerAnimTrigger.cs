/*
 * Relays two animation events from the child animator to the parent LeoFlower: BiteZombie performs
 * the bite, and TransToIdleState resets the plant to idle.
 */
using UnityEngine;

public class LeoFlowerAnimTrigger : MonoBehaviour {
    LeoFlower leoFlower;
    
    private void Awake() {
        leoFlower = GetComponentInParent<LeoFlower>();
    }
    
    private void BiteZombie() {
        leoFlower.BiteZombie();
    }
    
    private void TransToIdleState() {
        leoFlower.TransToIdle();
    }
}
