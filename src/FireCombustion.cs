using System.Collections;
using UnityEngine;

/// <summary>
/// 火焰星星子弹燃烧特效
/// </summary>
public class FireCombustion : BaseEffect
{
    public override string startAnimName
    {
        get { return "火焰燃烧"; }
    }

    public override GameObject prefabForPoolObj
    {
        get { return GameManager.Instance.GameConf.fireStarBulletCombustionEft; }
    }

    public override void InitEft(Vector2 _pos)
    {
        base.InitEft(_pos);
        // A reused flame starts in its own colour and size; callers may tint or scale it after.
        GetComponentInChildren<SpriteRenderer>().color = Color.white;
        transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>延时回收</summary>
    public void DoSelfDestroy(float _delayTime)
    {
        StartCoroutine(DelaySelfDestroy(_delayTime));
    }

    private IEnumerator DelaySelfDestroy(float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        SelfEftDestroy();
    }
}
