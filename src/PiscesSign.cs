/*
 * Zodiac sign effect that reuses the 射手特效 start animation, takes its pooled prefab from
 * GameConf.piscesSign and plays a sea-wave sound each time it is initialised.
 */
using UnityEngine;

/// <summary>
/// 双鱼特效
/// </summary>
public class PiscesSign : BaseEffect
{
    public override string startAnimName
    {
        get { return "射手特效"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.piscesSign; }
    }

    public override void InitEft(Vector2 _pos)
    {
        base.InitEft(_pos);
        AudioManager.Instance.PlaySeaWaveSfx();
    }
}
