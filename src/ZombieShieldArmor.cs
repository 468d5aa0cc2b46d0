/*
 * Shield armor that recomputes its cell every frame and stays in ToolManager's shield list until
 * charmed. On each hit it lowers HP, shifts its sprite 0.05 right for 0.1 s and brightens it for
 * 0.15 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 僵尸盾牌护甲 -- 铁门僵尸
/// </summary>
public class ZombieShieldArmor : ZombieArmor
{
    public Cell currentCell;

    [HideInInspector]
    public bool isBeCharmByZombie;
    protected bool isSwing = false;

    private void Update()
    {
        currentCell = CellManager.Instance.GetCellByWorldPos(transform.position);
    }

    /// <summary>
    /// 初始化护盾护甲
    /// </summary>
    public override void InitArmor()
    {
        base.InitArmor();
        isBeCharmByZombie = false;

        // TurnToCharm is the only place here that takes the shield out of this list.
        ToolManager.Instance.zombieShieldArmorList.Add(this);
    }

    /// <summary>
    /// 改变状态为被迷惑
    /// </summary>
    public void TurnToCharm()
    {
        isBeCharmByZombie = true;
        ToolManager.Instance.zombieShieldArmorList.Remove(this);
    }

    public override void TakeDamage(int _damage)
    {
        base.TakeDamage(_damage);
        StartCoroutine(SwingWhenHit(0.1f));

        StartCoroutine(ChangeBrightnessWhenHurt(0.25f));
    }

    private IEnumerator SwingWhenHit(float _second)
    {
        // The flag keeps overlapping hits from shifting the sprite twice, so each move back
        // cancels exactly one shift.
        if (!isSwing)
        {
            sr.transform.position += new Vector3(0.05f, 0);
            isSwing = true;
        }

        yield return new WaitForSeconds(_second);

        if (isSwing)
        {
            sr.transform.position -= new Vector3(0.05f, 0);
            isSwing = false;
        }
    }
}
