/*
 * Entrance effect that hands BaseEffect the animation state to start and the configured prefab it
 * is pooled under.
 */
using UnityEngine;

/// <summary>
/// 潜水僵尸带出橄榄球子弹的登场特效
/// </summary>
public class FootballBulletEft : BaseEffect
{
    public override string startAnimName
    {
        get { return "橄榄球子弹登场"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.footballBulletEft; }
    }
}
