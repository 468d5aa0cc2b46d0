/*
 * Entrance effect that hands BaseEffect the animation state to start and the configured prefab it
 * is pooled under.
 */
using UnityEngine;

/// <summary>
/// 潜水僵尸带出迷你小丑盒子的登场特效
/// </summary>
public class MiniJokerBox : BaseEffect
{
    public override string startAnimName
    {
        get { return "迷你小丑盒子登场"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.miniJokerBoxEft; }
    }
}
