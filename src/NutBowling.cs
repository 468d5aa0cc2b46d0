/*
 * Rolling attack plant. On each awake update it moves right at rollSpeed plus a vertical speed,
 * bounces off the top and bottom rows, and dies once it rolls past the row's far cell. It then
 * checks for a shield, and failing that a zombie, within strikeDistance in its current row. A
 * strike deals damage, runs the first-strike hook once and sends the nut off diagonally.
 * Subclasses change what a strike does through the three virtual hooks.
 */
using UnityEngine;

/// <summary>
/// 坚果保龄球：种下后沿着行滚动，撞到僵尸或盾牌后斜着弹开
/// </summary>
public class NutBowling : AttackPlant
{
    [Header("坚果保龄球")]
    [Tooltip("滚动速度")]
    public float rollSpeed = 2f;
    [Tooltip("撞击距离")]
    public float strikeDistance = 0.5f;

    /// <summary>
    /// Vertical speed: 0 while the nut rolls straight, otherwise plus or minus rollSpeed after a
    /// bounce or a strike.
    /// </summary>
    private float rollSpeedY = 0;
    private bool isFirstStrike = true;
    /// <summary>
    /// Typed as Object so it can hold either a shield or a zombie. Only the most recent target is
    /// excluded, so a nut can hit A, then B, then A again.
    /// </summary>
    private Object lastStrikeTarget;

    public override bool IsBowling => true;
    // 滚动中的保龄球不会被啃食
    public override bool CanBeEat => false;

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);

        // Reset on every plant so a reused object does not carry over a leftover slope,
        // first-strike flag or last target.
        rollSpeedY = 0;
        isFirstStrike = true;
        lastStrikeTarget = null;
        AudioManager.Instance.PlayNutBowlingRollSfx();
    }

    protected override void EnableAwakeUpdate()
    {
        base.EnableAwakeUpdate();

        RollUpdate();
        // Die inside RollUpdate can deactivate the nut; the check keeps a removed nut from
        // striking.
        if (!gameObject.activeSelf) return;
        StrikeUpdate();
    }

    // 滚动
    private void RollUpdate()
    {
        transform.position += new Vector3(rollSpeed, rollSpeedY) * Time.deltaTime;

        // 在上下边界弹回
        float bottomY = CellManager.Instance.GetCellByPoint(0, 0).position.y;
        // Bounds are the centres of row 0 and of the top row in column 0, so the nut can pass a
        // centre by one frame of movement before it turns.
        float topY = CellManager.Instance.GetCellByPoint(0, CellManager.Instance.line - 1).position.y;
        // Only the sign is chosen and the size is always rollSpeed, so the diagonal stays at 45
        // degrees.
        if (transform.position.y > topY) rollSpeedY = -rollSpeed;
        if (transform.position.y < bottomY) rollSpeedY = rollSpeed;

        // currentCell follows the nut, so strikes and the exit test use the row it is in now.
        currentCell = CellManager.Instance.GetCellByWorldPos(transform.position);

        // 滚出草坪
        if (transform.position.x > CellManager.Instance.GetCellByLineNum(currentCell.point.y).position.x + 1.5f)
        {
            // Leaves once x passes 1.5 units beyond the cell that GetCellByLineNum returns for the
            // current row.
            Die();
        }
    }

    // 撞击同一行的盾牌或僵尸
    private void StrikeUpdate()
    {
        for (int i = 0; i < ToolManager.Instance.zombieShieldArmorList.Count; i++)
        {
            ZombieShieldArmor shield = ToolManager.Instance.zombieShieldArmorList[i];
            // Shields are checked first, and a strike ends the frame with return, so one frame
            // strikes at most one target. Charmed, inactive or cell-less shields are skipped.
            if (shield != lastStrikeTarget && !shield.isBeCharmByZombie && shield.gameObject.activeInHierarchy && shield.currentCell != null
                && shield.currentCell.point.y == currentCell.point.y && Mathf.Abs(shield.transform.position.x - transform.position.x) < strikeDistance)
            {
                lastStrikeTarget = shield;
                AudioManager.Instance.PlayNutBowlingStrikeSfx();
                EventWhenStrikeShield(shield);
                AfterStrike();
                return;
            }
        }

        Zombie zombie = ZombieManager.Instance.GetZombieByAttackRange(currentCell.point.y, transform.position, strikeDistance, strikeDistance);
        if (zombie != null && zombie != lastStrikeTarget)
        {
            lastStrikeTarget = zombie;
            AudioManager.Instance.PlayNutBowlingStrikeSfx();
            EventWhenStrikeZombie(zombie);
            AfterStrike();
        }
    }

    // 撞击之后：第一次撞击的事件，然后斜着弹开
    private void AfterStrike()
    {
        // A nut that exploded in the strike event is already back in the pool.
        if (!gameObject.activeSelf) return;

        if (isFirstStrike)
        {
            isFirstStrike = false;
            EventWhenFirstStrike();
        }

        // The top row always turns down and row 0 always turns up. Middle rows pick either way
        // with equal odds, since Random.Range(0, 2) returns 0 or 1.
        if (currentCell.point.y == CellManager.Instance.line - 1) rollSpeedY = -rollSpeed;
        else if (currentCell.point.y == 0) rollSpeedY = rollSpeed;
        else rollSpeedY = Random.Range(0, 2) == 0 ? rollSpeed : -rollSpeed;
    }

    protected virtual void EventWhenStrikeShield(ZombieShieldArmor _shieldToStrike)
    {
        _shieldToStrike.TakeDamage(attackValue);
    }

    protected virtual void EventWhenStrikeZombie(Zombie _zombieToStrike)
    {
        _zombieToStrike.TakeDamage(attackValue);
    }

    /// <summary>
    /// Empty here; subclasses put the extra effect that fires once per nut here.
    /// </summary>
    protected virtual void EventWhenFirstStrike()
    {
    }

    // Bowling nuts never claim a cell slot, so leaving one must not clear another plant's.
    public override void ClearCell()
    {
        currentCell = null;
    }
}
