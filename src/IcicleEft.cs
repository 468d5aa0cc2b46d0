/*
 * Pooled ice block. InitIcicleEft places it, and SelfDestroy spawns a shatter particle at its spot
 * before pushing it back to the pool under the icicleEft prefab.
 */
using UnityEngine;

/// <summary>
/// 冰花：冻结的实体身上的冰块，冻结结束时碎裂
/// </summary>
public class IcicleEft : MonoBehaviour
{
    /// <summary>初始化冰花</summary>
    public void InitIcicleEft(Vector3 _createPos)
    {
        transform.position = _createPos;
    }

    /// <summary>冰花碎裂并回收</summary>
    public void SelfDestroy()
    {
        ParticleEft icicleBoomEft = Instantiate(GameManager.Instance.GameConf.icicleBoomEft);
        icicleBoomEft.InitParticleEft(transform.position);
        PoolManager.Instance.PushObj(GameManager.Instance.GameConf.icicleEft, gameObject);
    }
}
