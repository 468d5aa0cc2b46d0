/*
 * A mushroom producer that grows up after a countdown and then gives out star light and random
 * mushroom cards. Before growth, each EnableUpdate frame ticks growUpTimer down. When it reaches
 * zero, isGrowUp is set, a coroutine scales the sprite up, and, if the plant is awake, one medium
 * star light and one card drop. After growth, awake frames tick produceCardTimer to drop more
 * cards, and sleep frames call ProduceStarLightUpdate. ProduceStarLight gives small star light
 * before growth and medium after, and ResetState undoes the coroutine's scaling and offset.
 */
using System.Collections;
using UnityEngine;

public class BootesShroom : ProducePlant {
    [Header("牧夫菇")]
    [Tooltip("是否长大")]
    public bool isGrowUp = false;
    [Tooltip("成长时间")]
    public float growUpTime = 90;
    [Tooltip("成长时间计时器")]
    public float growUpTimer = 90;
    [Tooltip("睁眼")]
    public SpriteRenderer eyesSr;
    [Tooltip("闭眼")]
    public SpriteRenderer closeEyesSr;
    [Tooltip("生产卡片时间间隔")]
    public float produceCardTime = 90;
    [Tooltip("生产卡片时间计时器")]
    public float produceCardTimer = 90;
    public override PlantType plantType => PlantType.牧夫菇;
    public override bool IsMushroom => true;
    public override bool CanBeShoot => false;

    public override void InitPlant(Cell _plantCell) {
        base.InitPlant(_plantCell);

        // The first production delay is randomized between 3 and 12.5 seconds, so plants placed at
        // the same moment do not all produce together.
        produceTimer = Random.Range(3f, 12.5f);
        // All growth state is reset here, so a reinitialized instance starts again as an ungrown
        // plant with full timers.
        produceCardTimer = produceCardTime;
        growUpTimer = growUpTime;
        isGrowUp = false;
    }

    protected override void EnableUpdate() {
        base.EnableUpdate();

        // GrowUpUpdate stops being called once isGrowUp is set, so the growth countdown runs at
        // most once per InitPlant.
        if (!isGrowUp) {
            GrowUpUpdate();
        }
    }

    private void GrowUpUpdate() {
        growUpTimer -= Time.deltaTime;
        if (growUpTimer <= 0) {
            growUpTimer = growUpTime;
            isGrowUp = true;
            GrowUp();
        }
    }

    /// <summary>
    /// If the plant is asleep when it grows, only the scale animation and sound play. The first
    /// card then waits for ProduceMushroomCardUpdate after waking, starting from the
    /// produceCardTime that InitPlant assigned.
    /// </summary>
    private void GrowUp() {
        StartCoroutine(DelayGrowUp());
        AudioManager.Instance.PlayPlantGrowUpSfx();
        if (isSleep == false) {
            var mediumStarLight = PoolManager.Instance
                .GetObj(GameManager.Instance.GameConf.mediumStarLight).GetComponent<Sun>();
            mediumStarLight.InitSun();
            mediumStarLight.JumpFrom(transform.position);
            
            ProduceMushroomCard();
            // The card interval restarts after the growth card, so the next card comes a full
            // produceCardTime later.
            produceCardTimer = produceCardTime;
        }
    }

    /// <summary>
    /// The loop runs 100 steps, adding 0.004 to the scale and 0.002 upward each step, for +0.4
    /// scale and 0.2 units of rise in total. WaitForSeconds waits at least 0.01 s, so at 60 fps
    /// each step takes about one frame and the whole growth lasts roughly 1.7 s.
    /// </summary>
    private IEnumerator DelayGrowUp() {
        int timer = 0;
        while (timer < 100) {
            yield return new WaitForSeconds(0.01f);
            anim.transform.localScale += new Vector3(1f,1f) * 0.004f;
            anim.transform.position += new Vector3(0f,1f) * 0.002f;
            timer++;
        }
    }

    protected override void ShowHideSort() {
        base.ShowHideSort();
        eyesSr.gameObject.SetActive(true);
        closeEyesSr.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only the closed-eye renderer is hidden here; the open-eye renderer that ShowHideSort enabled
    /// stays active.
    /// </summary>
    protected override void HideHideSort() {
        base.HideHideSort();
        closeEyesSr.gameObject.SetActive(false);
    }

    protected override void EnableAwakeUpdate() {
        base.EnableAwakeUpdate();
        // Cards are produced only from the awake update and only after growth; sleeping pauses the
        // card timer.
        if (isGrowUp) {
            ProduceMushroomCardUpdate();
        }
    }

    protected override void EnableSleepUpdate() {
        base.EnableSleepUpdate();
        ProduceStarLightUpdate();
    }

    private void ProduceMushroomCardUpdate() {
        produceCardTimer -= Time.deltaTime;
        if (produceCardTimer <= 0) {
            // Each later interval is jittered by up to one second either way, so with
            // produceCardTime 90 the next card comes after 89 to 91 seconds.
            produceCardTimer = produceCardTime + Random.Range(-1f, 1f);
            ProduceMushroomCard();
        }
    }

    /// <summary>
    /// The base production runs first, then a small star light drops before growth or a medium one
    /// after it.
    /// </summary>
    public override void ProduceStarLight() {
        base.ProduceStarLight();
        if (!isGrowUp) {
            var smallStarLight = PoolManager.Instance
                .GetObj(GameManager.Instance.GameConf.smallStarLight).GetComponent<Sun>();
            smallStarLight.InitSun();
            smallStarLight.JumpFrom(transform.position);
        }
        else {
            var mediumStarLight = PoolManager.Instance.
                GetObj(GameManager.Instance.GameConf.mediumStarLight).GetComponent<Sun>();
            mediumStarLight.InitSun();
            mediumStarLight.JumpFrom(transform.position);
        }
    }

    public void ProduceMushroomCard() {
        // The int overload of Random.Range excludes its upper bound, so each index of
        // allShroomCardList can be chosen.
        var randomCardIndex = Random.Range(0, GameManager.Instance.CardConf.allShroomCardList.Count);
        var mushroomCard = PoolManager.Instance
            .GetObj(GameManager.Instance.CardConf.allShroomCardList[randomCardIndex]).GetComponent<Card>();
        mushroomCard.InitParabolaCard(transform.position, 1f);
        // The card is spawned before the produce animation is triggered, so the card appears even
        // though the animation is still starting.
        anim.SetTrigger("ProduceTrig");
    }
    
    public override void TranslationToSleep() {
        base.TranslationToSleep();
        anim.speed = 1;
        eyesSr.gameObject.SetActive(false);
        closeEyesSr.gameObject.SetActive(true);
    }

    public override void TranslationToAwake() {
        base.TranslationToAwake();
        eyesSr.gameObject.SetActive(true);
        closeEyesSr.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the unit scale and zero local offset that DelayGrowUp changed on the animator's
    /// transform.
    /// </summary>
    protected override void ResetState() {
        base.ResetState();
        anim.transform.localScale = new Vector3(1, 1, 1);
        anim.transform.localPosition = Vector3.zero;
    }
}
