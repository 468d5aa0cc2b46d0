/*
 * Positions the machine, spawns star lights that jump out from it, fades its sprite to
 * transparent, and returns it to the pool once the fade time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class StarConversionMachine : MonoBehaviour
{
    /// <summary>
    /// Seconds used for both the fade length and the delay before pooling, so the sprite reaches
    /// zero alpha just as it is returned.
    /// </summary>
    private float disappearTime = 3;

    [Header("星光转换机")]
    [HideInInspector]
    public SpriteRenderer sr;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public void InitStarConversionMachine(Vector3 _createPos, int _starLightNum)
    {
        transform.position = _createPos;

        // By day, _starLightNum big star lights spawn, and zero or a negative count spawns none;
        // otherwise the count is ignored and one small one spawns.
        if (LVManager.Instance.IsDay)
        {
            for (int i = 0; i < _starLightNum; i++)
            {
                Sun sun = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.bigStarLight).GetComponent<Sun>();
                sun.InitSun();
                sun.JumpFrom(transform.position);
            }
        }
        else
        {
            Sun sun = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.smallStarLight).GetComponent<Sun>();
            sun.InitSun();
            sun.JumpFrom(transform.position);
        }

        //在淡出
        sr.color = new Color(1, 1, 1, 1);
        // Alpha is reset to 1 first because a reused pooled object may still be transparent from
        // its previous fade.
        sr.DOColor(new Color(1, 1, 1, 0), disappearTime);
        StartCoroutine(DelaySelfDestroy());
    }

    public void SetSrArrayOpacity(float _opacity)
    {
        sr.color = new Color(1, 1, 1, _opacity);
    }

    public void SelfDestroy()
    {
        // Stopping the pending DelaySelfDestroy keeps an early manual call from pushing the object
        // to the pool twice.
        StopAllCoroutines();
        CancelInvoke();
        PoolManager.Instance.PushObj(GameManager.Instance.GameConf.starConversionMachine, gameObject);
    }

    IEnumerator DelaySelfDestroy()
    {
        yield return new WaitForSeconds(disappearTime);
        SelfDestroy();
    }
}
