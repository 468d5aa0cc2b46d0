/*
 * A water-only plant that, while awake and idle, waits for a zombie that ZombieManager finds in
 * its row within shortDetectDis. When one is found, it tangles that zombie, becomes invincible and
 * plays a tangle animation. That animation's event calls TangleZombieToWater, which spawns a
 * splash effect and a kelp bullet and then removes the plant through Die. The three sorting
 * overrides keep both sprite masks bracketing the plant's own renderers after every resort.
 */
using UnityEngine;

public class CanesVenaticiKelp : Plant {
    public override PlantType plantType => PlantType.猎犬水草;
    public override bool CanGrowInGrass => false;
    public override bool CanGrowInWater => true;
    public override bool CanBeShoot => false;
    public override bool CanBeEat => false;
    public override bool CanGrowOnBasePlant => false;
    public override bool IsVeryShort => true;
    
    [Header("猎犬水草")]
    [Tooltip("猎犬子弹速度")]
    public float houndBulletSpeedValue;
    [Tooltip("水面遮罩")]
    public SpriteMask waterMask;
    [Tooltip("水下遮罩")]
    public SpriteMask underWaterMask;
    Zombie tangleZombie;
    
    bool isCombat = false;

    public override void InitPlant(Cell _plantCell) {
        base.InitPlant(_plantCell);
        tangleZombie = null;
        isCombat = false;
    }

    public override void SetSrArrayMostFront() {
        base.SetSrArrayMostFront();
        
        // The mask range runs from one below the lowest renderer order to one above the highest.
        // For example, renderers at 10 to 14 give back 9 and front 15, so every renderer of the
        // plant lies inside the masked range.
        waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.backSortingOrder = GetMinSrSortingOrder() - 1;
        // The underwater mask copies the same range, so both masks always cover the same
        // renderers.
        underWaterMask.frontSortingOrder = waterMask.frontSortingOrder;
        underWaterMask.backSortingOrder = waterMask.backSortingOrder;
    }

    public override void SetTransparentSrArraySort(Cell _targetCell) {
        base.SetTransparentSrArraySort(_targetCell);
        
        waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.backSortingOrder = GetMinSrSortingOrder() - 1;
        underWaterMask.frontSortingOrder = waterMask.frontSortingOrder;
        underWaterMask.backSortingOrder = waterMask.backSortingOrder;
    }
    
    public override void SetSrArraySort() {
        base.SetSrArraySort();
        
        waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.backSortingOrder = GetMinSrSortingOrder() - 1;
        underWaterMask.frontSortingOrder = waterMask.frontSortingOrder;
        underWaterMask.backSortingOrder = waterMask.backSortingOrder;
    }

    protected override void EnableAwakeUpdate() {
        base.EnableAwakeUpdate();
        // isCombat is cleared only in InitPlant, so after one zombie is caught, detection stops
        // for the rest of this plant's life.
        if (!isCombat) {
            DetectZombieUpdate();
        }
    }

    void DetectZombieUpdate() {
        if (!ZombieManager.Instance.IsHaveZombie()) return;
        var nearestBiteZombie =
            ZombieManager.Instance.GetZombieAndUndertWater(currentCell.point.y, transform.position, shortDetectDis);
        if (nearestBiteZombie == null) return;
        tangleZombie = nearestBiteZombie;
        tangleZombie.BeTangleToWater();
        // Invincibility is set together with the tangle and is never cleared in this class; the
        // plant's life ends in TangleZombieToWater.
        isInvincible = true;
        anim.SetTrigger("tangleTrig");
        isCombat = true;
    }

    public void TangleZombieToWater() {
        var enterWaterEft = Instantiate(GameManager.Instance.GameConf.zombieEnterWaterEft);
        enterWaterEft.InitParticleEft(transform.position);
        // The splash effect is sorted at the top of its row's 1000-wide band. For row y = 2 that
        // gives 5000 - 2000 + 999 = 3999.
        enterWaterEft.InitSort(5000 - currentCell.point.y * 1000 + 999);
        BulletManager.Instance.CreateKelpBullet(transform.position);
        // The splash effect and the bullet are created before Die, while transform.position and
        // currentCell are still this plant's.
        Die();
    }
}
