/*
 * Hides a turf object and a set of extra objects at start, then Show turns them on and plays a
 * rolling animation picked by index. The animation is expected to call OnShowComplete as an event
 * at its end, which runs the stored callback and hides the extra objects again. Show has to be
 * called after Start, since Start disables the Animator and hides everything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RollTurf : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and left disabled until Show, so the animation does not play on load.
    /// </summary>
    private Animator anim;
    /// <summary>
    /// Set by Show and invoked once the animation event fires; a later Show replaces it.
    /// </summary>
    private Action onComplete;

    /// <summary>
    /// Selects the animation state in Show: 0, 1 or 2. Any other value leaves the Animator enabled
    /// with no Play call.
    /// </summary>
    public int index;
    [Tooltip("草皮")]
    public GameObject turf;
    [Tooltip("其他隐藏及显示物体")]
    public List<GameObject> otherToHideAndShowList;

    private void Start()
    {
        // GetComponent is called twice here; anim is only assigned when an Animator is present.
        if(GetComponent<Animator>() != null)
        {
            anim = GetComponent<Animator>();
            anim.enabled = false;
        }

        // The turf starts hidden and is only shown by Show; OnShowComplete does not hide it again.
        turf.SetActive(false);
        for (int i = 0; i < otherToHideAndShowList.Count; i++)
        {
            otherToHideAndShowList[i].SetActive(false);
        }
    }

    public void Show(Action _onComplete)
    {
        onComplete = _onComplete;

        for (int i = 0; i < otherToHideAndShowList.Count; i++)
        {
            otherToHideAndShowList[i].SetActive(true);
        }

        turf.SetActive(true);
        // The Animator is enabled just before Play so the chosen state starts right away.
        anim.enabled = true;

        switch (index)
        {
            case 0:
                anim.Play("卷3路草皮");
                break;
            case 1:
                anim.Play("卷24路草皮");
                break;
            case 2:
                anim.Play("卷15路草皮");
                break;
        }
        AudioManager.Instance.PlayRollTurfSfx();
    }

    //动画结束事件
    private void OnShowComplete()
    {
        // The callback runs first, and the extra objects are hidden after; with no callback, ?.
        // skips the call and the hiding still happens.
        onComplete?.Invoke();
        for (int i = 0; i < otherToHideAndShowList.Count; i++)
        {
            otherToHideAndShowList[i].SetActive(false);
        }
    }
}
