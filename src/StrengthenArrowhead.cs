/*
 * Pooled marker. InitStrengthenArrowhead parents it to a plant and places it heightAbovePlant
 * above the plant's origin, so it moves with the plant. PushSelfToPool returns it under the
 * strengthenArrowhead prefab.
 */
using UnityEngine;

/// <summary>
/// 强化箭头：显示在被队长光环强化的植物头上
/// </summary>
public class StrengthenArrowhead : MonoBehaviour
{
    [Tooltip("箭头在植物上方的高度")]
    public float heightAbovePlant = 0.8f;

    /// <summary>初始化强化箭头</summary>
    public void InitStrengthenArrowhead(Plant _plant)
    {
        transform.SetParent(_plant.transform);
        transform.position = _plant.transform.position + new Vector3(0, heightAbovePlant);
    }

    /// <summary>放回对象池</summary>
    public void PushSelfToPool()
    {
        PoolManager.Instance.PushObj(GameManager.Instance.GameConf.strengthenArrowhead, gameObject);
    }
}
