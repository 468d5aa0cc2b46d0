/*
 * A producer that, while awake, drops one medium star light per production and adds that light's
 * sunPoint to a tally shown as a potion sprite. Other plants can also raise the tally through
 * AddSunProduced. When the second death hook runs, the tally is paid back as big star lights, plus
 * medium ones for the remainder.
 */
using UnityEngine;

public class Sunflower : ProducePlant {
    [Header("水瓶葵")]
    [Tooltip("当前已生产的星光数")]
    public int sunProduced = 0;
    [Tooltip("药水精灵")]
    public SpriteRenderer waterSr;
    [Tooltip("满药水")]
    public Sprite fullWaterSprite;
    [Tooltip("三分之二药水")]
    public Sprite halfWaterSprite;
    [Tooltip("三分之一药水")]
    public Sprite littleWaterSprite;
    
    public override PlantType plantType => PlantType.水瓶葵;

    /// <summary>
    /// Sprite thresholds are: 100 to 199 shows little, 200 to 299 shows half, and 300 or more shows
    /// full. Below 100 the setter does not hide the sprite, so InitPlant hides it explicitly.
    /// </summary>
    private int SunProduced {
        get => sunProduced;
        set {
            sunProduced = value;
            if (sunProduced >= 100) {
                waterSr.gameObject.SetActive(true);
                if (sunProduced is >= 100 and < 200) {
                    waterSr.sprite = littleWaterSprite;
                } else if (sunProduced is >= 200 and < 300) {
                    waterSr.sprite = halfWaterSprite;
                } else if (sunProduced >= 300) {
                    waterSr.sprite = fullWaterSprite;
                } 
            } 
        }
    }
    
    public void AddSunProduced(int _addNum) => SunProduced += _addNum;

    protected override void EnableAwakeUpdate() {
        base.EnableAwakeUpdate();
        ProduceStarLightUpdate();
    }
    
    public override void InitPlant(Cell _plantCell) {
        base.InitPlant(_plantCell);

        produceTimer = Random.Range(3f, 12.5f);
        // The sprite is hidden before the tally is reset, because setting 0 leaves the sprite's
        // visibility unchanged.
        waterSr.gameObject.SetActive(false);
        SunProduced = 0;
    }

    public override void ProduceStarLight() {
        base.ProduceStarLight();
        
        var mediumStarLight = PoolManager.Instance
            .GetObj(GameManager.Instance.GameConf.mediumStarLight).GetComponent<Sun>();
        mediumStarLight.InitSun();
        mediumStarLight.JumpFrom(transform.position);
        
        // The check happens before adding, so the tally can pass 300. For example, 290 plus a
        // sunPoint of 25 gives 315, after which further productions add nothing.
        if (SunProduced < 300) {
            AddSunProduced(mediumStarLight.sunPoint);
        }
    }

    protected override void TheSecondLanguageOfDeath() {
        // The tally is split into whole big lights plus medium lights for the rest. If big is
        // worth 100 and medium 25, a tally of 250 gives leftPoint 50, bigNum 2 and mediumNum 2.
        // Any remainder smaller than a medium light's value is lost to integer division.
        var leftPoint = SunProduced % GameManager.Instance.GameConf.bigStarLight.GetComponent<Sun>().sunPoint;
        
        var bigNum = (SunProduced - leftPoint) / GameManager.Instance.GameConf.bigStarLight.GetComponent<Sun>().sunPoint;
        var mediumNum = leftPoint / GameManager.Instance.GameConf.mediumStarLight.GetComponent<Sun>().sunPoint;
        
        for (var i = 0; i < bigNum; i++) {
            var bigStarLight = PoolManager.Instance
                .GetObj(GameManager.Instance.GameConf.bigStarLight).GetComponent<Sun>();
            bigStarLight.InitSun();
            bigStarLight.JumpFrom(transform.position);
        }

        for (var i = 0; i < mediumNum; i++) {
            var mediumStarLight = PoolManager.Instance
                .GetObj(GameManager.Instance.GameConf.mediumStarLight).GetComponent<Sun>();
            mediumStarLight.InitSun();
            mediumStarLight.JumpFrom(transform.position);
        }
    }
}
