/*
 * Base for pooled animated effects: Awake caches the Animator, InitEft places the effect and
 * replays its start animation, and SelfEftDestroy returns it to the pool under prefabForPoolObj.
 */
using UnityEngine;


/// <summary>
/// 所有特效的父类
/// </summary>
public abstract class BaseEffect : MonoBehaviour
{
    protected Animator anim;


    /// <summary>
    /// 动画的开始动作名
    /// </summary>
    public abstract string startAnimName { get; }
    /// <summary>
    /// 预制体（作为对象池的对象标识名）
    /// </summary>
    public abstract GameObject prefabForPoolObj { get; }

    protected virtual void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public virtual void InitEft(Vector2 _pos)
    {
        transform.position = _pos;
        anim.speed = 1;
        // Layer 0, normalized time 0, so a reused object restarts its clip from the beginning.
        anim.Play(startAnimName, 0, 0);
    }

    public void SelfEftDestroy()//特效对象回收到对象池
    {
        // Pending invokes and coroutines are cleared first so they cannot act on the pooled
        // object.
        CancelInvoke();
        StopAllCoroutines();
        PoolManager.Instance.PushObj(prefabForPoolObj, gameObject);
    }
}
