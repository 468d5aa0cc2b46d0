/*
 * Forwards two animation events from the child animator to the parent MoonAquarius:
 * ProduceMoonlight runs its production and ShootMoonCrystal fires the bullet.
 */
using UnityEngine;

public class MoonAquariusAnimTrig : MonoBehaviour {
    private MoonAquarius moonAquarius;

    private void Awake() {
        moonAquarius = GetComponentInParent<MoonAquarius>();
    }

    private void ProduceMoonlight() => moonAquarius.ProduceStarLight();
    private void ShootMoonCrystal() => moonAquarius.ShootMoonCrystal();
}
