/*
 * A pooled effect that plays the "化为群星" animation, with its prefab taken from the game config.
 */
using UnityEngine;

/// <summary>
/// 爆炸坚果保龄球爆炸时化为群星
/// </summary>
public class BecomeStars : BaseEffect
{
    public override string startAnimName
    {
        get { return "化为群星"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.becomeStarsEffect; }
    }
}
