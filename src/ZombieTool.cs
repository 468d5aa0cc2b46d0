/*
 * Base for objects a zombie carries. Awake caches the renderer and collider, and SelfDestroy stops
 * invokes and coroutines, lets subclasses reset, then pushes the object to a pool.
 */
using UnityEngine;

/// <summary>
/// 僵尸携带物体基类
/// </summary>
public class ZombieTool : MonoBehaviour
{
    public ZombieToolType zombieToolType = ZombieToolType.路障;

    public bool isToolIron = false;

    [HideInInspector]
    public SpriteRenderer sr;
    [HideInInspector]
    public Collider2D cd;

    protected virtual void Awake()
    {
        sr = GetComponentInChildren<SpriteRenderer>();
        cd = GetComponent<Collider2D>();
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    protected virtual void ResetState()
    {

    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void SelfDestroy()
    {
        CancelInvoke();
        StopAllCoroutines();
        ResetState();
        // Which pool receives the object depends only on zombieToolType.
        PoolManager.Instance.PushObj(ToolManager.Instance.GetZombieToolObjByType(zombieToolType), gameObject);
    }
}
