/*
 * Forwards the Ready animation's event from a child object to the parent DracoMine, arming it and
 * ending its invincibility.
 */
using System.Collections.Generic;
using UnityEngine;

// 天龙地雷动画触发器
public class DracoMineAnimTrigger : MonoBehaviour
{
    private DracoMine dracoMine;
    private List<Zombie> zombieBeExplosionList = new List<Zombie>();

    private void Awake()
    {
        dracoMine = GetComponentInParent<DracoMine>();
    }

    // 完成准备
    private void FinishReady()
    {
        dracoMine.FinishReady();
    }
}
