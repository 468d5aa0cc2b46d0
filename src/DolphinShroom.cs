/*
 * A water mushroom shooter that aims only at the nearest shootable zombie ahead in its row, and
 * only if that zombie is within three cells. When such a zombie is found, it triggers a "Shoot"
 * animation, whose event calls Shoot. Shoot rolls a percentage to choose between a plain spore
 * bullet and a poisoned one, then enters cooldown and plays a sound.
 */
using UnityEngine;

public class DolphinShroom : ShootPlant {
    [Header("海豚菇")]
    [Tooltip("发射毒孢子子弹概率")]
    public int probabilityToShootPoisonedSporeBullet = 10;
    [Tooltip("射击点")]
    public Transform shootTransform;
    
    public override PlantType plantType => PlantType.海豚菇;
    public override bool CanBeShoot => false;
    public override bool IsMushroom => true;
    public override bool CanGrowInGrass => false;
    public override bool CanGrowInWater => true;
    public override bool CanGrowOnBasePlant => false;

    protected override void JudgeShootUpdate() {
        if (!ZombieManager.Instance.IsHaveZombie()) return;
        var nearestZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);
        if (nearestZombie == null) return;

        // Range is measured in cells. A zombie at cell x 7 facing a plant at x 3 is 4 cells away
        // and is ignored, while one at x 6 triggers a shot.
        if (nearestZombie.currentCell.point.x - currentCell.point.x > 3) return;
        
        anim.SetTrigger("Shoot");
        canShoot = false;
    }

    public override void Shoot() {
        // Random.Range(0, 100) with ints yields 0 to 99. With probability 10, the rolls 0 to 9
        // choose the poisoned bullet, which gives a 10% chance.
        var isShootPoisonedSporeBullet = Random.Range(0, 100) < probabilityToShootPoisonedSporeBullet;
        if (!isShootPoisonedSporeBullet) {
            ShootSporeBullet();
        }
        else {
            ShootPoisonedSporeBullet();
        }
        
        CdEnter();

        AudioManager.Instance.PlaySmallShroomShootSfx();
    }

    private void ShootSporeBullet() {
        var sporeBullet = PoolManager.Instance
            .GetObj(GameManager.Instance.BulletConf.sporeBullet).GetComponent<SporeBullet>();
        // Both bullet kinds are parented under BulletManager's transform, fly right from
        // shootTransform, and carry this plant's row.
        sporeBullet.transform.SetParent(BulletManager.Instance.transform);
        sporeBullet.InitSporeBullet(attackValue,
            shootTransform.position, bulletSpeedValue, Vector3.right, true, currentCell.point.y);
    }
    
    private void ShootPoisonedSporeBullet() {
        var poisonedSporeBullet = PoolManager.Instance
            .GetObj(GameManager.Instance.BulletConf.poisonedSporeBullet).GetComponent<PoisonedSporeBullet>();
        poisonedSporeBullet.transform.SetParent(BulletManager.Instance.transform);
        poisonedSporeBullet.InitSporeBullet(attackValue,
            shootTransform.position, bulletSpeedValue, Vector3.right, true, currentCell.point.y);
    }
}
