/*
 * A pooled dirt effect shown while a zombie rises from the ground, drawn in front of the zombie by
 * its sorting order.
 */
using UnityEngine;

/// <summary>
/// 出土层特效
/// </summary>
public class DirtEft : BaseEffect
{
    public override string startAnimName
    {
        get { return "出土"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.dirtEft; }
    }

    /// <summary>设置土层的绘图层级，盖住正在出土的僵尸</summary>
    public void InitSort(int _sortingOrder)
    {
        // The effect sits one order above the zombie, for example 10 becomes 11, so the dirt
        // covers it.
        GetComponentInChildren<SpriteRenderer>().sortingOrder = _sortingOrder + 1;
    }
}
