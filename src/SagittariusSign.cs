/*
 * Zodiac sign effect that plays the 射手特效 start animation, takes its pooled prefab from
 * GameConf.sagittariusSign and plays a sword sound each time it is initialised.
 */
using UnityEngine;

/// <summary>
/// 射手特效
/// </summary>
public class SagittariusSign : BaseEffect
{
    public override string startAnimName
    {
        get { return "射手特效"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.sagittariusSign; }
    }

    public override void InitEft(Vector2 _pos)
    {
        base.InitEft(_pos);
        AudioManager.Instance.PlaySwordSfx();
    }

}
