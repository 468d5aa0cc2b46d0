/*
 * A biting plant driven by a four-state machine in which only the idle state does per-frame work;
 * other transitions come from animation events and a coroutine. Idle waits until
 * GetZombieByAttackRange finds a zombie, then triggers the bite animation. The bite event calls
 * BiteZombie, which gathers up to maxBiteZombieNum zombies in range, sends each edible one to the
 * pool and damages the rest. If any zombie was eaten, it chews for chewTime seconds and then
 * swallows; otherwise it returns to idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeoFlower : AttackPlant {
    public override PlantType plantType => PlantType.狮子花;
    
    [Header("狮子花")]
    [Tooltip("最大吞咬僵尸数量")]
    
    public int maxBiteZombieNum = 3;
    [Tooltip("僵尸手")]
    public GameObject zombieHand;
    [Tooltip("咀嚼时间")]
    public float chewTime = 40;
    LeoFlowerState leoFlowerState = LeoFlowerState.待机状态;

    /// <summary>
    /// The list buffers the targets of a single bite and is cleared at the end of DoBiteZombie, so
    /// it is empty between bites.
    /// </summary>
    List<Zombie> biteZombieList = new List<Zombie>();
    bool isEnterChew = false;

    public override void InitPlant(Cell _plantCell) {
        base.InitPlant(_plantCell);

        TransToIdle();
    }

    public void TransToIdle() {
        leoFlowerState = LeoFlowerState.待机状态;
        // Clearing IsEnterChew moves the animator out of the chewing loop, and the zombie hand
        // shown while chewing is hidden.
        anim.SetBool("IsEnterChew", false);
        zombieHand.SetActive(false);
        isEnterChew = false;
    }

    void TransToBite() {
        leoFlowerState = LeoFlowerState.攻击状态;
        anim.SetTrigger("BiteTrig");
        // isEnterChew starts each bite as false, so only zombies eaten in this bite can lead to
        // chewing.
        isEnterChew = false;
    }

    void TransToChew() {
        leoFlowerState = LeoFlowerState.咀嚼状态;
        anim.SetBool("IsEnterChew", true);
        // The chew duration is timed by a coroutine instead of an animation: after chewTime
        // seconds DelaySwallow calls TransToSwallow.
        StartCoroutine(DelaySwallow());
        zombieHand.SetActive(true);
    }

    void TransToSwallow() {
        leoFlowerState = LeoFlowerState.吞咽状态;
        anim.SetTrigger("SwallowTrig");
    }
    
    protected override void EnableAwakeUpdate() {
        base.EnableAwakeUpdate();
        // The attack, chew and swallow states do nothing per frame and advance only through
        // animation events or the coroutine.
        switch (leoFlowerState) {
            case LeoFlowerState.待机状态:
                IdleUpdate();
                break;
            case LeoFlowerState.攻击状态:
                //Attacking -> Animation(调用攻击 -> 动画结束调用待机状态)
                break;
            case LeoFlowerState.咀嚼状态:
                //Chewing -> Animation(调用 等待函数时间 -> 吞咽状态)
                break;
            case LeoFlowerState.吞咽状态:
                //Swallowing -> Animation (调用待机状态)
                break;
        }
    }

    void IdleUpdate() {
        if (ZombieManager.Instance.zombieList.Count == 0) return;
        var nearestBiteZombie = ZombieManager.Instance.GetZombieByAttackRange(currentCell.point.y, transform.position,
            mediumDetectDis, shorterDetectDis);
        if (nearestBiteZombie == null) return;
        TransToBite();
    }

    /// <summary>
    /// These overrides replace the base behaviour without calling it and only toggle the zombie
    /// hand.
    /// </summary>
    protected override void ShowHideSort() {
        zombieHand.SetActive(true);
    }
    
    protected override void HideHideSort() {
        zombieHand.SetActive(false);
    }
    
    IEnumerator DelaySwallow() {
        yield return new WaitForSeconds(chewTime);
        TransToSwallow();
    }

    /// <summary>
    /// DoBiteZombie must run before the branch, because it sets isEnterChew when an edible zombie
    /// is removed.
    /// </summary>
    public void BiteZombie() {
        AddAffectZombieList();
        DoBiteZombie();
        if(isEnterChew)
            TransToChew();
        else
            TransToIdle();

        AudioManager.Instance.PlayChomperBiteSfx();
    }

    void AddAffectZombieList() {
        if (ZombieManager.Instance.zombieList.Count > 0) {
            for (int i = 0; i < ZombieManager.Instance.zombieList.Count; i++) {
                // A zombie qualifies if it is non-null, not already listed, detectable, not dying
                // or jumping, in the same row, and its x offset lies strictly between
                // -shorterDetectDis and mediumDetectDis. For example, with mediumDetectDis 2 and
                // shorterDetectDis 0.5, an offset of 1.9 counts but -0.6 does not.
                if (ZombieManager.Instance.zombieList[i] != null &&
                    !biteZombieList.Contains(ZombieManager.Instance.zombieList[i]) &&
                    ZombieManager.Instance.zombieList[i].CanBeDetect() && 
                    ZombieManager.Instance.zombieList[i].isDying == false &&
                    ZombieManager.Instance.zombieList[i].isJumping == false &&
                    ZombieManager.Instance.zombieList[i].currentCell.point.y == currentCell.point.y &&
                    ZombieManager.Instance.zombieList[i].transform.position.x - transform.position.x <
                    mediumDetectDis && ZombieManager.Instance.zombieList[i].transform.position.x - transform.position.x >
                    -shorterDetectDis) {
                    biteZombieList.Add(ZombieManager.Instance.zombieList[i]);
                    // Gathering stops once maxBiteZombieNum targets are listed, so with the
                    // default of 3 a crowd of five loses only three.
                    if (biteZombieList.Count >=maxBiteZombieNum) {
                        break;
                    }
                }
            }
        }
    }

    void DoBiteZombie() {
        for (int i = 0; i < biteZombieList.Count; i++) {
            if (biteZombieList[i] != null) {
                // Edible zombies are returned to the pool outright and cause chewing; inedible
                // ones only take attackValue damage.
                if (biteZombieList[i].CanBeEat) {
                    biteZombieList[i].PushSelfToPool();
                    isEnterChew = true;
                }
                else {
                    biteZombieList[i].TakeDamage(attackValue);
                }
            }
        }
        biteZombieList.Clear();
    }
}
