/*
 * Forwards the ProduceSun animation event from the child animator object to the parent
 * BootesShroom's ProduceStarLight.
 */
using UnityEngine;

public class BootesShroomAnimTrig : MonoBehaviour {
    private BootesShroom bootesShroom;
    
    private void Start() {
        bootesShroom = GetComponentInParent<BootesShroom>();
    }
    
    private void ProduceSun() {
        bootesShroom.ProduceStarLight();
    }
}
