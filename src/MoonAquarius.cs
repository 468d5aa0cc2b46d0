/*
 * A rare producer that, on each ProduceStarLight, drops one moonlight and one big star light and
 * adds one to moonlightProduced, which is shown as a three-level potion sprite. Once the count
 * reaches 10 and no shot is pending, it polls every detectTime seconds for a shootable zombie in
 * its row and triggers a shoot animation. The ShootMoonCrystal event then fires a moon elf bullet
 * and spends 10 from the count. Placing the plant adds 50 to every Sunflower's tally, and its
 * first death hook makes every Sunflower produce once.
 */
using UnityEngine;

public class MoonAquarius : ProducePlant {
    public override PlantType plantType => PlantType.月灵水瓶;
    public override PlantQualityType plantQualityType => PlantQualityType.稀有植物;
    
    [Header("月灵水瓶")]
    [Tooltip("当前已生产月光数")]
    public int moonlightProduced;
    [Tooltip("药水精灵")]
    public SpriteRenderer waterSr;
    [Tooltip("满药水")]
    public Sprite fullWaterSprite;
    [Tooltip("三分之二药水")]
    public Sprite halfWaterSprite;
    [Tooltip("三分之一药水")]
    public Sprite littleWaterSprite;

    [Space]
    [Tooltip("月灵子弹攻击力")]
    public int moonBulletAttackValue;
    [Tooltip("子弹速度")]
    public float bulletSpeedValue;
    [Tooltip("射击点")]
    public Transform shootTransform;
    
    [Space]
    [Tooltip("脸")]
    public GameObject faceObj;
    [Tooltip("笑脸")]
    public GameObject smileObj;

    /// <summary>
    /// All changes to the count go through this setter so the sprite stays in step with it. Below 3
    /// the sprite is hidden, 3 to 5 shows the little sprite, 6 to 9 the half sprite, and 10 or more
    /// the full one; a count of 7, for example, shows half.
    /// </summary>
    private int MoonlightProduced {
        get => moonlightProduced;
        set {
            moonlightProduced = value;
            if (moonlightProduced >= 3) {
                waterSr.gameObject.SetActive(true);
                if (moonlightProduced is >= 3 and < 6) {
                    waterSr.sprite = littleWaterSprite;
                } else if (moonlightProduced is >= 6 and < 10) {
                    waterSr.sprite = halfWaterSprite;
                } else {
                    waterSr.sprite = fullWaterSprite;
                }
            } else {
                waterSr.gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// canShoot is false from the shoot trigger until ShootMoonCrystal runs, which keeps detection
    /// from re-triggering the animation meanwhile.
    /// </summary>
    private bool canShoot = true;
    private int addStarProducedForSunflower = 50;
    private float detectTime = 0.1f;
    private float detectTimer = 0.1f;
    
    public void AddMoonlight(int _addNum) => MoonlightProduced += _addNum;
    public void SubMoonlight(int _subNum) => MoonlightProduced -= _subNum;
    private void ClearMoonlight() => MoonlightProduced = 0;

    protected override void ShowHideSort() {
        base.ShowHideSort();
        faceObj.SetActive(true);
        smileObj.SetActive(true);
    }

    protected override void HideHideSort() {
        base.HideHideSort();
        smileObj.SetActive(false);
    }

    public override void InitPlant(Cell _plantCell) {
        base.InitPlant(_plantCell);

        produceTimer = Random.Range(3f, 12.5f);
        // Clearing through the property also hides the potion sprite, since 0 is below 3.
        ClearMoonlight();
        canShoot = true;
        
        // Each placed plant that has a Sunflower component gets 50 added to its tally; this can
        // push a Sunflower past 100 and show its potion sprite at once.
        for (var i = 0; i < PlantManager.Instance.plantList.Count; i++) {
            if (PlantManager.Instance.plantList[i].GetComponent<Sunflower>() != null) {
                PlantManager.Instance.plantList[i].GetComponent<Sunflower>().AddSunProduced(addStarProducedForSunflower);
            }
        }

        var aquariusSign = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.aquariusSign).GetComponent<AquariusSign>();
        aquariusSign.InitEft(transform.position);
    }

    protected override void EnableAwakeUpdate() {
        base.EnableAwakeUpdate();
        ProduceStarLightUpdate();

        // Shooting requires a full tally of 10 or more, so ten productions are needed before the
        // first shot.
        if (MoonlightProduced >= 10 && canShoot == true) {
            DetectZombieUpdate();
        }
    }

    private void DetectZombieUpdate() {
        // The timer throttles the zombie search to about once every 0.1 s, whatever the frame
        // rate.
        detectTimer -= Time.deltaTime;
        if (detectTimer <= 0) {
            detectTimer = detectTime;
            if (!ZombieManager.Instance.IsHaveZombie()) return;
            var detectZombie = ZombieManager.Instance.GetFrontNearestShootZombie(currentCell.point.y, transform.position);
            if (detectZombie == null) return;
            
            anim.SetTrigger("ShootTrig");
    
            canShoot = false;
        }
    }
    public override void ProduceStarLight() {
        base.ProduceStarLight();
        
        var moonLight = PoolManager.Instance
            .GetObj(GameManager.Instance.GameConf.moonLight).GetComponent<Sun>();
        moonLight.InitSun();
        moonLight.JumpFrom(transform.position);
        
        var bigStarLight = PoolManager.Instance
            .GetObj(GameManager.Instance.GameConf.bigStarLight).GetComponent<Sun>();
        bigStarLight.InitSun();
        bigStarLight.JumpFrom(transform.position);

        AddMoonlight(1);
    }
    
    public void ShootMoonCrystal() {
        var moonCrystal = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.moonElfBullet).GetComponent<MoonElfBullet>();
        moonCrystal.InitSpikeBullet(moonBulletAttackValue, shootTransform.position, 
            new Vector2(bulletSpeedValue, 0), true, currentCell.point.y);
        
        // A shot spends 10, so a count of 12 drops to 2, and the setter then hides the potion
        // sprite.
        SubMoonlight(10);
        canShoot = true;
        AudioManager.Instance.PlayShootSfx();
    }

    /// <summary>
    /// On the first death hook, every plant that has a Sunflower component produces one star light.
    /// </summary>
    protected override void TheFirstLanguageOfDeath() {
        base.TheFirstLanguageOfDeath();
        for (var i = 0; i < PlantManager.Instance.plantList.Count; i++) {
            if (PlantManager.Instance.plantList[i].GetComponent<Sunflower>() != null) {
                PlantManager.Instance.plantList[i].GetComponent<Sunflower>().ProduceStarLight();
            }
        }
    }
}
