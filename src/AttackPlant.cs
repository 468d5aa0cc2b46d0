/*
 * Adds an attack value to plants. Each planting resets it to defaultAttackValue,
 * ImproveAttackValue raises it, and RestoreAttackValue schedules a return to the default after a
 * delay.
 */
using System.Collections;
using UnityEngine;

public class AttackPlant : Plant
{
    [Header("攻击类植物")]
    public int defaultAttackValue = 20; // 攻击力
    public int attackValue = 20; // 攻击力

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);

        attackValue = defaultAttackValue;
    }

    public void ImproveAttackValue(float _improveMultiple)
    {
        // The boost scales from the default, not the current value, so repeated boosts don't
        // stack. For example, 20 with 0.5 gives (int)30 = 30, and fractions are truncated.
        attackValue = (int)(defaultAttackValue * (1 + _improveMultiple));
    }

    public void RestoreAttackValue(float _delayTime)
    {
        // The pending restore runs as a coroutine, so StopAllCoroutines in PushSelfToPool cancels
        // it when the plant is pooled.
        StartCoroutine(DelayRestoreAttackValue(_delayTime));
    }

    IEnumerator DelayRestoreAttackValue(float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        attackValue = defaultAttackValue;
    }
}
