/*
 * Plays a four-panel intro story and then hands control to the dialog. Start hides the objects in
 * waitToShowObjList and kills all running DOTween tweens. The first left click hides startText and
 * starts a chain in which each panel waits loadTime and then slides to local X -450 or 450,
 * alternating. Each tween's OnComplete starts the next panel. After the fourth panel continueText
 * appears and isEnd is set. A later click, while continueText is shown, hides this object,
 * activates dialogSystem and reveals the waiting objects.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundStory : MonoBehaviour
{
    public GameObject story1;
    public GameObject story2;
    public GameObject story3;
    public GameObject story4;
    public GameObject startText;
    public GameObject continueText;
    public GameObject dialogSystem;

    [Tooltip("等待故事播放完成后显示物体")]
    public List<GameObject> waitToShowObjList;

    private bool isStart = false;
    private bool isEnd = false;

    //图片移动相关变量
    private float loadTime = 0.1f;
    /// <summary>
    /// Used as the tween duration in seconds, not as a speed.
    /// </summary>
    private float moveSpeed = 1.0f;

    private void Start()
    {
        for (int i = 0; i < waitToShowObjList.Count; i++)
        {
            waitToShowObjList[i].SetActive(false);
        }

        DOTween.KillAll();
    }
    private void Update()
    {
        // isStart makes this branch fire once. On that click isEnd is still false, so the second
        // branch cannot also fire.
        if (Input.GetMouseButtonDown(0) && gameObject.activeSelf && !isStart)
        {
            isStart = true;
            startText.SetActive(false);
            StartCoroutine(DelayMoveStory1());
        }

        if (Input.GetMouseButtonDown(0) && continueText.activeSelf && isEnd)
        {
            gameObject.SetActive(false);
            dialogSystem.SetActive(true);
            for (int i = 0; i < waitToShowObjList.Count; i++) 
            {
                waitToShowObjList[i].SetActive(true);
            }
        }
    }
    IEnumerator DelayMoveStory1()
    {
        yield return new WaitForSeconds(loadTime);
        // Panels alternate direction: story1 and story3 go to -450, story2 and story4 go to 450.
        story1.transform.DOLocalMoveX(-450f, moveSpeed).OnComplete(MoveStory2);
    }

    private void MoveStory2()
    {
        StartCoroutine(DelayMoveStory2());
    }
    IEnumerator DelayMoveStory2()
    {
        yield return new WaitForSeconds(loadTime);
        story2.transform.DOLocalMoveX(450, moveSpeed).OnComplete(MoveStory3);
    }

    private void MoveStory3()
    {
        StartCoroutine(DelayMoveStory3());
    }
    IEnumerator DelayMoveStory3()
    {
        yield return new WaitForSeconds(loadTime);
        story3.transform.DOLocalMoveX(-450, moveSpeed).OnComplete(MoveStory4);
    }

    private void MoveStory4()
    {
        StartCoroutine(DelayMoveStory4());
    }
    IEnumerator DelayMoveStory4()
    {
        yield return new WaitForSeconds(loadTime);
        story4.transform.DOLocalMoveX(450, moveSpeed).OnComplete(ShowContinueText);
    }
    private void ShowContinueText()
    {
        continueText.SetActive(true);
        isEnd = true;
    }
}
