/*
 * Forwards the animation event named Die to the parent CanesVenaticiKelp's TangleZombieToWater,
 * which completes the tangle and removes the plant.
 */
using UnityEngine;

public class CanesVenaticiKelpAnimTrig : MonoBehaviour {
    private CanesVenaticiKelp canesVenaticiKelp;
    
    private void Start() {
        canesVenaticiKelp = GetComponentInParent<CanesVenaticiKelp>();
    }
    
    private void Die() {
        canesVenaticiKelp.TangleZombieToWater();
    }
}
