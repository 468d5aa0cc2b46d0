/*
 * Holds a handbook page's bullet animations in seven lists that mirror BulletHandbook's
 * categories, and keeps at most one of them shown. Each Open method first hides every animation in
 * every list and then activates the one at the given index. CloseAllAnim is also called from
 * outside when the page returns home. Start hides everything so that no animation shows before a
 * bullet is chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletHandbookAnim : MonoBehaviour
{
    /// <summary>
    /// Positions in these lists must match the button and introduction lists of the same category
    /// in BulletHandbook, because one click index is used for all three.
    /// </summary>
    [Header("植物子弹")]
    [Tooltip("星星子弹动画")] public List<GameObject> starBulletAnimList;
    [Tooltip("穿透子弹动画")] public List<GameObject> penetrateBulletAnimList;
    [Tooltip("追踪子弹动画")] public List<GameObject> traceBulletAnimList;
    [Tooltip("抛投子弹动画")] public List<GameObject> throwBulletAnimList;
    [Tooltip("弹射子弹动画")] public List<GameObject> catapultBulletAnimList;
    [Tooltip("其他子弹动画")] public List<GameObject> otherBulletAnimList;

    [Header("僵尸子弹")]
    [Tooltip("其他子弹动画")] public List<GameObject> zombieOtherBulletAnimList;

    void Start()
    {
        CloseAllAnim();
    }

    /// <summary>
    /// 输入动画序号，开启对应的动画
    /// </summary>
    /// <param name="_animIndex"></param>
    public void OpenStarBulletAnimBy(int _animIndex)
    {
        // Because every list is closed first, switching from, say, a trace animation to a star
        // animation leaves only the star one active.
        CloseAllAnim();
        // An index at or past the list count throws ArgumentOutOfRangeException.
        starBulletAnimList[_animIndex].SetActive(true);
    }

    /// <summary>
    /// 输入动画序号，开启对应的动画
    /// </summary>
    /// <param name="_animIndex"></param>
    public void OpenPenetrateBulletAnimBy(int _animIndex)
    {
        CloseAllAnim();
        penetrateBulletAnimList[_animIndex].SetActive(true);
    }
    
    public void OpenTraceBulletAnimBy(int _animIndex)
    {
        CloseAllAnim();
        traceBulletAnimList[_animIndex].SetActive(true);
    }

    public void OpenThrowBulletAnimBy(int _animIndex)
    {
        CloseAllAnim();
        throwBulletAnimList[_animIndex].SetActive(true);
    }
    
    public void OpenCatapultBulletAnimBy(int _animIndex)
    {
        CloseAllAnim();
        catapultBulletAnimList[_animIndex].SetActive(true);
    }

    public void OpenOtherBulletAnimBy(int _animIndex)
    {
        CloseAllAnim();
        otherBulletAnimList[_animIndex].SetActive(true);
    }

    public void OpenZombieOtherBulletAnimBy(int _animIndex)
    {
        CloseAllAnim();
        zombieOtherBulletAnimList[_animIndex].SetActive(true);
    }

    /// <summary>
    /// Public because BulletHandbook calls it when returning to the handbook home page; empty lists
    /// are skipped.
    /// </summary>
    public void CloseAllAnim()
    {
        for (int i = 0; i < starBulletAnimList.Count; i++)
        {
            starBulletAnimList[i].SetActive(false);
        }

        for (int i = 0; i < penetrateBulletAnimList.Count; i++)
        {
            penetrateBulletAnimList[i].SetActive(false);
        }

        for (int i = 0; i < traceBulletAnimList.Count; i++)
        {
            traceBulletAnimList[i].SetActive(false);
        }

        for (int i = 0; i < throwBulletAnimList.Count; i++)
        {
            throwBulletAnimList[i].SetActive(false);
        }

        for (int i = 0; i < catapultBulletAnimList.Count; i++)
        {
            catapultBulletAnimList[i].SetActive(false);
        }

        for (int i = 0; i < otherBulletAnimList.Count; i++)
        {
            otherBulletAnimList[i].SetActive(false);
        }

        for (int i = 0; i < zombieOtherBulletAnimList.Count; i++)
        {
            zombieOtherBulletAnimList[i].SetActive(false);
        }
    }
}
