/*
 * Water-only rare shooter. InitPlant places a pooled sign effect at the plant, and
 * JudgeShootUpdate starts the shot animation when a zombie lies ahead in its row. The Shoot
 * animation event fires either a normal torpedo or, by chance, a big one with double damage, then
 * enters cooldown. Both torpedoes are locked to the plant's row.
 */
using UnityEngine;

/// <summary>
/// 舰莲双鱼：种在池水上的稀有植物，种下时出现双鱼符号；前方同行有僵尸时发射鱼雷，不时发射伤害加倍的大型鱼雷
/// </summary>
public class WarshipPisces : ShootPlant
{
    [Tooltip("射击点")] public Transform shootPointTransform;
    /// <summary>
    /// probabilityToShootBigTorpedo is a percent chance, compared against a roll of 0 to 99.
    /// </summary>
    [Header("舰莲双鱼")]
    [Tooltip("发射大型鱼雷概率")] public int probabilityToShootBigTorpedo = 20;

    public override PlantType plantType => PlantType.舰莲双鱼;
    public override PlantQualityType plantQualityType => PlantQualityType.稀有植物;

    public override bool CanGrowInGrass => false;
    public override bool CanGrowInWater => true;

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);
        var sign = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.piscesSign).GetComponent<PiscesSign>();
        sign.InitEft(transform.position);
    }

    protected override void JudgeShootUpdate()
    {
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        Zombie targetZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);

        if (targetZombie == null) return;

        anim.SetTrigger("Shoot");
        // Blocks a second trigger while the shot animation plays.
        canShoot = false;
    }

    public override void Shoot()
    {
        // Integer Random.Range excludes 100, so a setting of 20 gives a big torpedo on 20 of 100
        // rolls; 0 never gives one and 100 always does.
        bool isShootBigTorpedo = Random.Range(0, 100) < probabilityToShootBigTorpedo;

        if (!isShootBigTorpedo)
        {
            TorpedoBullet torpedo = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.torpedoBullet).GetComponent<TorpedoBullet>();
            torpedo.InitTorpedoBullet(attackValue, shootPointTransform.position, new Vector2(bulletSpeedValue, 0f), currentCell.point.y);
        }
        else
        {
            BigTorpedoBullet bigTorpedo = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.bigTorpedoBullet).GetComponent<BigTorpedoBullet>();
            // Damage is doubled at launch, e.g. attackValue 20 gives 40.
            bigTorpedo.InitTorpedoBullet(attackValue * 2, shootPointTransform.position, new Vector2(bulletSpeedValue, 0f), currentCell.point.y);
        }

        CdEnter();
        AudioManager.Instance.PlayShootSfx();
    }
}
