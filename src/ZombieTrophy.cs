/*
 * Pooled zombie trophy effect that plays 僵尸奖杯登场 from GameConf.zombieTrophyEft, with no behaviour
 * beyond BaseEffect.
 */
using UnityEngine;

public class ZombieTrophy : BaseEffect
{
    public override string startAnimName
    {
        get { return "僵尸奖杯登场"; }
    }

    public override GameObject prefabForPoolObj
    {
        get {return GameManager.Instance.GameConf.zombieTrophyEft; }
    }
}
