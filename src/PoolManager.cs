using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池管理器
/// </summary>
public class PoolManager
{
    #region 单例模式
    private static PoolManager instance;

    /// <summary>
    /// A plain object rather than a scene component, so it exists before any scene object's Awake
    /// (LVManager.Awake clears it) and lasts across scene loads.
    /// </summary>
    public static PoolManager Instance
    {
        get
        {
            if (instance == null) instance = new PoolManager();
            return instance;
        }
    }
    #endregion

    /// <summary>
    /// 对象池：预制体（对象标识）对应回收的对象列表
    /// </summary>
    private Dictionary<GameObject, List<GameObject>> poolDataDic = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>
    /// 获取对象：取出回收的对象，没有则实例化预制体，并激活
    /// </summary>
    public GameObject GetObj(GameObject _prefab)
    {
        GameObject obj = null;
        if (poolDataDic.TryGetValue(_prefab, out List<GameObject> objList))
        {
            // Objects destroyed with their scene count as null and are passed over.
            while (obj == null && objList.Count > 0)
            {
                obj = objList[objList.Count - 1];
                objList.RemoveAt(objList.Count - 1);
            }
        }
        if (obj == null)
        {
            obj = Object.Instantiate(_prefab);
        }
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// 回收对象：隐藏并放入预制体对应的列表
    /// </summary>
    public void PushObj(GameObject _prefab, GameObject _obj)
    {
        _obj.SetActive(false);
        if (!poolDataDic.ContainsKey(_prefab))
        {
            poolDataDic.Add(_prefab, new List<GameObject>());
        }
        poolDataDic[_prefab].Add(_obj);
    }

    /// <summary>
    /// 清空对象池
    /// </summary>
    public void Clear()
    {
        poolDataDic.Clear();
    }
}
