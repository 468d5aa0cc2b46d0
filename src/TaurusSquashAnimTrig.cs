/*
 * Forwards the JumpToZombie animation event to the TaurusSquash on a parent, found once in Awake.
 */
using UnityEngine;

// 金牛窝瓜动画触发器
public class TaurusSquashAnimTrig : MonoBehaviour
{
    private TaurusSquash taurusSquash;

    private void Awake()
    {
        taurusSquash = GetComponentInParent<TaurusSquash>();
    }

    private void JumpToZombie() => taurusSquash.JumpToZombie();
}
