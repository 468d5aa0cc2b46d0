/*
 * Base bullet that caches its child sprite renderer and returns itself to an object pool keyed by
 * its bulletType instead of being destroyed, either at once through SelfDestroy or after a delay.
 */
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    protected SpriteRenderer sr;
    [Tooltip("子弹威力")] public int attackValue = 20;
    [Tooltip("子弹速度值")] public float speedValue = 5f;
    [Tooltip("判断是否为单一行子弹")] public bool isOnlyLine = true;
    [Tooltip("子弹速度")] public Vector2 bulletSpeed;
    [Tooltip("如果是单一行则记录行")] public int lineNum = 0;
    [Tooltip("子弹阴影")] public GameObject bulletShadow;

    public virtual BulletType bulletType { get; }
    public virtual bool IsBelongToPlant => true;

    protected virtual void Awake()
    {
        sr = GetComponentInChildren<SpriteRenderer>();
    }
    protected virtual void CreateHitEffect() { }
    public void DoDelayDestroyBullet(float _delaySeconds)
    {
        StartCoroutine(DelayDestroyBullet(_delaySeconds));
    }
    IEnumerator DelayDestroyBullet(float _delaySeconds)
    {
        yield return new WaitForSeconds(_delaySeconds);
        SelfDestroy();
    }

    protected virtual void ResetState() { }
    public virtual void SelfDestroy()
    {
        // Stopping coroutines cancels any pending delayed destroy, so a pooled bullet is not
        // pushed again later.
        StopAllCoroutines();
        CancelInvoke();
        ResetState();
        // Subclasses should override bulletType; otherwise the enum's default value picks the
        // pool.
        PoolManager.Instance.PushObj(BulletManager.Instance.GetBulletObjByType(bulletType), this.gameObject);
    }
}
