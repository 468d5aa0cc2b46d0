/*
 * A pooled effect that plays the dragon animation, with its prefab taken from the game config.
 */
using UnityEngine;

/// <summary>
/// 天龙地雷爆炸时的龙
/// </summary>
public class DragonEft : BaseEffect
{
    public override string startAnimName
    {
        get { return "龙"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.dragonEft; }
    }
}
