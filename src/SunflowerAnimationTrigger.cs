/*
 * Forwards the ProduceSun animation event from the child animator to the parent Sunflower's
 * ProduceStarLight.
 */
using UnityEngine;

public class SunflowerAnimationTrigger : MonoBehaviour {
    private Sunflower sunflower;
    private void Start() {
        sunflower = GetComponentInParent<Sunflower>();
    }

    private void ProduceSun() {
        sunflower.ProduceStarLight();
    }
}
