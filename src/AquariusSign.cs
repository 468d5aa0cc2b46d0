/*
 * Zodiac sign effect that reuses the 射手特效 start animation, takes its pooled prefab from
 * GameConf.aquariusSign and plays a water-drip sound each time it is initialised.
 */
using UnityEngine;

/// <summary>
/// 水瓶特效
/// </summary>
public class AquariusSign : BaseEffect
{
    public override string startAnimName
    {
        get { return "射手特效"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.aquariusSign; }
    }

    public override void InitEft(Vector2 _pos)
    {
        base.InitEft(_pos);
        AudioManager.Instance.PlayWaterDripSfx();
    }
}
