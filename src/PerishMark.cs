/*
 * Blocks a cell from planting for a set time. InitPerishMark records the cell, marks it as not
 * unlocked, registers itself in SpecialEffectManager's list, spawns a one-second visual with a
 * sound and starts a timer. RemovePerishMark undoes all of that and returns the object to the
 * pool, whether the timer or outside code calls it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 湮滅之印：湮滅车僵尸留在格子上的记号，记号所在的格子不能种植，直到记号消失或被爆炸清除
/// </summary>
public class PerishMark : MonoBehaviour
{
    [HideInInspector]
    public Cell bornCell;

    /// <summary>在格子上留下记号，持续_value秒</summary>
    public void InitPerishMark(Cell _bornCell, int _existTime)
    {
        bornCell = _bornCell;
        transform.position = bornCell.position;
        bornCell.isUnlockCell = false;
        SpecialEffectManager.Instance.perishMarkList.Add(this);

        GameObject perishEft = Instantiate(GameManager.Instance.GameConf.perishEft, transform.position, Quaternion.identity);
        Destroy(perishEft, 1f);
        AudioManager.Instance.PlayPerishSfx();

        StartCoroutine(DelayRemove(_existTime));
    }

    private IEnumerator DelayRemove(float _existTime)
    {
        yield return new WaitForSeconds(_existTime);
        RemovePerishMark();
    }

    /// <summary>移除记号，格子恢复可种植</summary>
    public void RemovePerishMark()
    {
        // Stops the timer, so an early removal cannot be followed by a second removal later.
        StopAllCoroutines();
        bornCell.isUnlockCell = true;
        SpecialEffectManager.Instance.perishMarkList.Remove(this);
        PoolManager.Instance.PushObj(GameManager.Instance.GameConf.perishMark, gameObject);
    }
}
