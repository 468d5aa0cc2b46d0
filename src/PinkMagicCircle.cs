/*
 * Sprite effect that grows horizontally from zero width when initialised and fades out when
 * Disappear is called, then returns itself to the pool.
 */
using System.Collections;
using UnityEngine;

public class PinkMagicCircle : MonoBehaviour
{
    public SpriteRenderer sr;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public void InitPinkMagicCircle(Vector3 _createPos)
    {
        // Width starts at 0 and alpha at full, since a pooled object keeps its last scale and
        // colour.
        transform.localScale = new Vector3(0, 1, 1);
        sr.color = new Color(1, 1, 1, 1);
        transform.position = _createPos;
        StartCoroutine(DelayExpand());
    }
    private IEnumerator DelayExpand()
    {
        while (transform.localScale.x < 1)
        {
            yield return new WaitForSeconds(0.01f);
            // Adds 0.1 to width roughly every 0.01 seconds, about ten steps to full width.
            transform.localScale += new Vector3(0.1f, 0);
        }
    }

    public void Disappear()
    {
        StartCoroutine(DelayDisappear());
    }
    private IEnumerator DelayDisappear()
    {
        float alpha = 1;
        // Alpha is applied before being lowered, so the first pass sets 1 and later passes step
        // down by 0.1.
        while(sr.color.a > 0)
        {
            yield return new WaitForSeconds(0.01f);
            sr.color = new Color(1, 1, 1, alpha);
            alpha -= 0.1f;
        }

        PushSelfToPool();
    }

    private void PushSelfToPool()
    {
        // Also stops DelayExpand if it is still running.
        StopAllCoroutines();
        PoolManager.Instance.PushObj(GameManager.Instance.GameConf.pinkMagicCircle, gameObject);
    }

}
