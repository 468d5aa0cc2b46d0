/*
 * Gives defensive plants three damage looks. Every HP change goes through the CurrentHP property,
 * which calls one of three empty hooks depending on fixed thresholds, and subclasses override
 * those hooks.
 */
using UnityEngine;

public class DefensePlant : Plant
{
    [Header("防御类植物")]
    public int two_thirdsHP = 2666; // 2/3生命值阈值
    public int one_thirdsHP = 1333; // 1/3生命值阈值

    public int CurrentHP
    {
        get { return currentHP; }
        // Each set calls at most one hook. With the defaults, 3000 gives InFullState, 2000 gives
        // InHalfState, 500 gives InWornState, and 0 or less calls none. Hooks fire on every
        // change, not only when a threshold is crossed.
        set
        {
            currentHP = value;

            // 2/3生命值
            if (currentHP >= two_thirdsHP) InFullState();
            
            // 1/3生命值
            if (currentHP >= one_thirdsHP && currentHP < two_thirdsHP) InHalfState();

            // 残血
            if (currentHP > 0 && currentHP < one_thirdsHP) InWornState();
        }
    }

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);

        maxHP = defaultMaxHP;
        // Assigning through the property, unlike the base field assignment, fires the matching
        // hook at planting.
        CurrentHP = maxHP;
    }

    public void ImproveMaxHP(int _improveNum)
    {
        // The new max is the default plus the bonus, not cumulative. The plant is then healed by
        // the same amount, and HealCurrentHP caps the result at the new max.
        maxHP = defaultMaxHP + _improveNum;
        HealingHP(_improveNum);
    }

    protected virtual void InFullState()
    {

    }

    protected virtual void InHalfState()
    {

    }

    protected virtual void InWornState()
    {

    }

    protected override void LostCurrentHP(int _damage)
    {
        CurrentHP -= _damage;
    }

    protected override void HealCurrentHP(int _healHP)
    {
        CurrentHP += _healHP;

        // Clamping assigns the property a second time, so the state hook runs twice on an
        // overheal.
        if (CurrentHP > maxHP)
        {
            CurrentHP = maxHP;
        }
    }
}
