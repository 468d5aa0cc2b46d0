/*
 * Pooled ashes body effect that plays 炸死尸体 from GameConf.explosionBody; its Awake skips the base
 * and also caches the child SpriteRenderer.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 灰烬
/// </summary>
public class TurnIntoAshes : BaseEffect
{
    private SpriteRenderer sr;

    protected override void Awake()
    {
        anim = GetComponentInChildren<Animator>();
        sr = GetComponentInChildren<SpriteRenderer>();
    }

    public override string startAnimName
    {
        get { return "炸死尸体"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.explosionBody; }
    }

    /// <summary>
    /// Relies on the renderer cached in Awake; higher values draw on top within the same sorting
    /// layer.
    /// </summary>
    public void InitSrSort(int _srSort)
    {
        sr.sortingOrder = _srSort;
    }
}
