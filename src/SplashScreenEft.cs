/*
 * Flashes a sprite at a fixed spot: DOTween fades it in over changeTime, a coroutine waits the
 * same time, then it fades out and the object returns to the pool.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class SplashScreenEft : MonoBehaviour
{
    private SpriteRenderer sr;
    private float changeTime = 0.1f;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public void InitSplashScreen()
    {
        transform.position = new Vector3(-1.5f, 0);
        // Alpha reset to 0 first so the fade-in starts from invisible on a reused object.
        sr.color = new Color(1, 1, 1, 0);
        sr.DOColor(new Color(1, 1, 1, 1), changeTime);
        StartCoroutine(DelayDisappear());
    }

    private IEnumerator DelayDisappear()
    {
        // Waiting changeTime lets the fade-in finish before the fade-out tween begins; each stage
        // takes 0.1 seconds.
        yield return new WaitForSeconds(changeTime);
        sr.DOColor(new Color(1, 1, 1, 0), changeTime).OnComplete(SelfDestroy);
    }

    private void SelfDestroy()
    {
        StopAllCoroutines();
        PoolManager.Instance.PushObj(GameManager.Instance.GameConf.splashScreenEft, gameObject);
    }
}
