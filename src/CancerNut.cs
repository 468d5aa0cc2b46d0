/*
 * A defensive plant that, while awake, scans a circle around attackCheck for a zombie in its row
 * that it can hit, starts the attack animation and then waits out a cooldown. The animation later
 * calls DoDamage through the trigger component, which damages every same-row zombie in that
 * circle. The health-stage overrides set attackValue and sprites: full health uses
 * defaultAttackValue, the half stage halves it, and the worn stage zeroes it and hides both claws,
 * which InitPlant shows again. canAttack is shared between the scan and the EnterAttackCd
 * coroutine.
 */
using UnityEngine;

// 巨蟹坚果
public class CancerNut : DefensePlant
{
    [Header("巨蟹坚果")]
    [Tooltip("初始攻击力")] public int defaultAttackValue = 20;
    /// <summary>
    /// InFullState and InHalfState overwrite this with defaultAttackValue or its half, and
    /// InWornState sets it to 0.
    /// </summary>
    [Tooltip("当前攻击力")] public int attackValue = 10;
    [Tooltip("是否能够攻击")] public bool canAttack = true;
    [Tooltip("攻击cd")] public float attackCdSeconds = 1.4f;
    [Tooltip("攻击检测点")] public Transform attackCheck;
    [Tooltip("攻击检测半径")] public float attackCehckRadius;
    [Space]
    [Tooltip("坚果精灵")] public SpriteRenderer nutSr;
    [Tooltip("满状态坚果图像")] public Sprite fullNutSprite;
    [Tooltip("半血状态坚果图像")] public Sprite halfNutSprite;
    [Tooltip("残缺状态坚果图像")] public Sprite wornNutSprite;
    [Space]
    [Tooltip("上蟹钳精灵")] public SpriteRenderer clawUpSr;
    [Tooltip("满状态上蟹钳图像")] public Sprite fullClawSprite;
    [Tooltip("残缺状态上蟹钳图像")] public Sprite wornClawSprite;
    [Space]
    [Tooltip("下蟹钳")] public GameObject clawDown;

    // 枚举fields
    private CurrentHpState currentHpState = CurrentHpState.满血状态;

    // 获取fields
    public override PlantType plantType { get => PlantType.巨蟹坚果; }

    // 初始化
    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);

        // InWornState deactivates both claws, so initialisation turns them back on.
        clawUpSr.gameObject.SetActive(true);
        clawDown.SetActive(true);

        canAttack = true;
    }

    protected override void EnableAwakeUpdate()
    {
        base.EnableAwakeUpdate();

        // 攻击更新
        Collider2D[] zombies = Physics2D.OverlapCircleAll(attackCheck.position, attackCehckRadius);
        foreach (Collider2D hit in zombies)
        {
            // canAttack is checked inside the loop, so once the first matching zombie clears it,
            // later colliders in the same frame start no second attack; charmed, undetectable,
            // dying and other-row zombies are skipped.
            if (canAttack && hit.GetComponent<Zombie>() != null && !hit.GetComponent<Zombie>().isBeCharm && hit.GetComponent<Zombie>().CanBeDetect() && !hit.GetComponent<Zombie>().isDying && hit.GetComponent<Zombie>().currentCell.point.y == currentCell.point.y)
            {
                canAttack = false;

                // No damage is dealt here; the animation calls DoDamage through
                // CancerNutAnimationTrigger.
                anim.SetTrigger("AttackTrig");
                StartCoroutine(EnterAttackCd());
            }
        }
    }

    // 进入满血状态
    protected override void InFullState()
    {
        currentHpState = CurrentHpState.满血状态;
        attackValue = defaultAttackValue;
        nutSr.sprite = fullNutSprite;
        clawUpSr.sprite = fullClawSprite;
    }

    // 进入一半血状态
    protected override void InHalfState()
    {
        currentHpState = CurrentHpState.半血状态;
        // Integer division: a defaultAttackValue of 20 gives 10, and 21 also gives 10.
        attackValue = defaultAttackValue / 2;
        nutSr.sprite = halfNutSprite;
        clawUpSr.sprite = wornClawSprite;
    }

    // 进入残缺血状态
    protected override void InWornState()
    {
        currentHpState = CurrentHpState.残血状态;
        attackValue = 0;
        nutSr.sprite = wornNutSprite;
        clawUpSr.gameObject.SetActive(false);
        clawDown.SetActive(false);
    }

    // 附近造成伤害
    public void DoDamage()
    {
        // 当前位残缺状态停止伤害
        if (currentHpState == CurrentHpState.残血状态) return;

        // 附近造成伤害
        Collider2D[] zombies = Physics2D.OverlapCircleAll(attackCheck.position, attackCehckRadius);
        foreach (Collider2D hit in zombies)
        {
            // Unlike the scan, this check ignores CanBeDetect and isDying, so any non-charmed
            // same-row zombie inside the circle at the moment of the hit takes damage, and the
            // sound plays once per zombie hit.
            if (hit.GetComponent<Zombie>() != null && !hit.GetComponent<Zombie>().isBeCharm && hit.GetComponent<Zombie>().currentCell.point.y == currentCell.point.y)
            {
                hit.GetComponent<Zombie>().TakeDamage(attackValue);
                AudioManager.Instance.PlayClipSfx();
            }
        }
    }

    // 进入Cd
    private System.Collections.IEnumerator EnterAttackCd()
    {
        // Adds jitter within ±0.05 s, so the default 1.4 s cooldown lasts between 1.35 and 1.45 s.
        yield return new WaitForSeconds(attackCdSeconds + Random.Range(-0.05f, 0.05f));
        canAttack = true;
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(attackCheck.position, attackCehckRadius);
    }
}
