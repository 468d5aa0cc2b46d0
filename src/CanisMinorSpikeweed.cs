/*
 * A ground-level attack plant that, while canAttack is set, asks ZombieManager for a zombie in its
 * row within attack range and starts the attack animation, clearing canAttack. The animation then
 * calls AttackZombie through CanisMinorSpikeweedAnimTrig. That call hits every same-row zombie in
 * the range, with one roll that may double the damage, and starts the CDing coroutine, which sets
 * canAttack again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 小犬地刺
/// </summary>
public class CanisMinorSpikeweed : AttackPlant
{
    [Header("小犬地刺")]
    [Tooltip("攻击时间间隔")] public float attackCD = 1.4f;
    [Tooltip("控制攻击开关")] public bool canAttack = true;
    /// <summary>
    /// Percentage chance, out of 100, that an attack deals double damage.
    /// </summary>
    [Tooltip("暴击率")] public int critRate = 20;

    public override PlantType plantType { get => PlantType.小犬地刺; }

    public override bool CanBeEat { get => false; }
    public override bool CanBeShoot => false;
    public override bool IsVeryShort => true;
    public override bool CanGrowInBareLand => true;
    public override bool CanGrowOnLilyPad => false;
    public override bool CanGrowOnBasePlant => false;
    public override bool CanGrowOnFlowerpot => false;

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);
        canAttack = true;
    }

    protected override void EnableAwakeUpdate()
    {
        base.EnableAwakeUpdate();

        if (canAttack)
        {
            DetectZombieUpdate();
        }
    }

    // 探测僵尸更新
    private void DetectZombieUpdate()
    {
        // 判断是否存在僵尸
        if (!ZombieManager.Instance.IsHaveZombie()) return;

        // 检测到僵尸
        Zombie detectZombie = ZombieManager.Instance.GetZombieByAttackRange(currentCell.point.y, transform.position, shortDetectDis, shorterDetectDis);

        if (detectZombie == null) return;

        anim.SetTrigger("AttackTrig");
        // Stays false until AttackZombie's cooldown ends, so the animation is triggered once per
        // attack.
        canAttack = false;
    }

    // 小犬地刺攻击
    public void AttackZombie()
    {
        // 创建一个僵尸表
        List<Zombie> zombieList = new List<Zombie>();

        // 在范围内取出僵尸
        for (int i = 0; i < ZombieManager.Instance.zombieList.Count; i++)
        {
            if (ZombieManager.Instance.zombieList[i] != null)
            {
                Zombie zombie = ZombieManager.Instance.zombieList[i];
                // The window is asymmetric: it reaches shortDetectDis toward greater x and
                // shorterDetectDis toward smaller x, and both bounds are exclusive.
                if (zombie.currentCell.point.y == currentCell.point.y
                    && zombie.transform.position.x < transform.position.x + shortDetectDis
                    && zombie.transform.position.x > transform.position.x - shorterDetectDis)
                {
                    zombieList.Add(zombie);
                }
            }
        }

        // 计算伤害值
        int outputValue;
        // Random.Range(0, 100) returns 0–99, so with critRate 20 the values 0–19 give a factor of
        // 2, a 20% chance; the single roll applies to every zombie hit by this attack.
        outputValue = (Random.Range(0, 100) < critRate) ? 2 : 1;

        // 造成伤害
        for (int i = 0; i < zombieList.Count; i++)
        {
            zombieList[i].TakeDamage(attackValue * outputValue);
        }

        if (zombieList.Count > 0) AudioManager.Instance.PlayPeaStrikeSfx();

        // Started even when no zombie was hit, so canAttack always comes back after an attack.
        StartCoroutine(CDing(attackCD + Random.Range(-0.05f, 0.05f)));
    }

    // cd计时
    private IEnumerator CDing(float _CDSecond)
    {
        yield return new WaitForSeconds(_CDSecond);
        canAttack = true;
    }
}
