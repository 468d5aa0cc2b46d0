/*
 * Pooled torpedo explosion effect: plays 鱼雷爆炸 from GameConf.torpedoBoomEft and adds nothing to
 * BaseEffect.
 */
using UnityEngine;

public class TorpedoBoomEft : BaseEffect
{
    public override string startAnimName
    {
        get { return "鱼雷爆炸"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.torpedoBoomEft; }
    }
}
