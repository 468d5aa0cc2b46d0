/*
 * Places a sprite mask, limits it to sorting orders strictly between two values, and after a delay
 * returns itself to the pool under the config's zombieMask key.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 僵尸墓碑遮罩
/// </summary>
public class ZombieMask : MonoBehaviour
{
    /// <summary>
    /// 自身组件
    /// </summary>
    private SpriteMask sm;

    private void Awake()
    {
        sm = GetComponent<SpriteMask>();
    }

    /// <summary>初始化遮罩</summary>
    public void InitMask(Vector3 _createPos, int _startSort, int _endSort)
    {
        transform.position = _createPos;
        sm.frontSortingOrder = _startSort + 1;
        // For example, 100 and 200 give a mask range of 101 to 199, which leaves out both bounding
        // orders.
        sm.backSortingOrder = _endSort - 1;
    }

    /// <summary>延时销毁</summary>
    public void DoDestroy(float _time)
    {
        StartCoroutine(DelayDestroy(_time));
    }

    /// <summary>延时销毁协程</summary>
    private IEnumerator DelayDestroy(float _time)
    {
        yield return new WaitForSeconds(_time);
        SelfDestroy();
    }

    /// <summary>自身的销毁</summary>
    private void SelfDestroy()
    {
        // Pending coroutines and Invoke calls are cleared before pooling, so a reused mask gets no
        // leftover delayed return.
        StopAllCoroutines();
        CancelInvoke();
        PoolManager.Instance.PushObj(GameManager.Instance.GameConf.zombieMask, gameObject);
    }
}
