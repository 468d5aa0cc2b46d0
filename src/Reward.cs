/*
 * Runs a level-end reward pickup. InitReward puts it under the reward manager, makes it jump from
 * a clamped start position, and starts a dim-and-restore flicker. The first click kills all
 * zombies and tweens the reward larger and toward the screen centre with DOTween. When the move
 * ends, it switches the music and reports level success.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reward : MonoBehaviour
{
    [SerializeField]
    private float moveDuration = 2f; // 到达中央的动画时间
    [SerializeField]
    private float flickerDuration = 0.2f; // 闪烁所需的间隔时间

    private SpriteRenderer sr;
    private bool isClick;

    private void Awake()
    {
        sr = GetComponentInChildren<SpriteRenderer>();  //得到自身的SR组件
        isClick = false;
    }
    
    /// <summary>进行初始化</summary>
    public void InitReward(Vector3 _createPos)
    {
        transform.SetParent(RewardManager.Instance.transform);
        transform.position = _createPos;
        JumpFrom(_createPos);
        StartCoroutine(flicker());
    }

    /// <summary>从pos跳到屏幕底部</summary>
    public void JumpFrom(Vector3 _startPos)
    {
        gameObject.SetActive(true);
        // The jump start is clamped to x between -9 and 6, so x 8 becomes 6. transform.position
        // was already set to the unclamped point.
        if (_startPos.x > 6) _startPos = new Vector3(6, _startPos.y);
        else if (_startPos.x < -9) _startPos = new Vector3(-9, _startPos.y);
        Utils.ParabolaMove(transform, _startPos, 0.3f, 0.7f, 1);
    }
    #region 闪烁效果
    private IEnumerator flicker()
    {
        // Each cycle waits flickerDuration twice, 0.4 s with the default. isClick is checked only
        // between cycles, so one last cycle can finish after a click.
        while (!isClick)
        {
            // 颜色变暗
            sr.DOColor(new Color(0.5f, 0.5f, 0.5f), flickerDuration);
            yield return new WaitForSeconds(flickerDuration);

            // 恢复原始颜色
            sr.DOColor(Color.white, flickerDuration);
            yield return new WaitForSeconds(flickerDuration);
        }
    }
    #endregion

    #region 飞入中央
    private void OnMouseDown()
    {
        if (gameObject.activeSelf && !isClick)
        {
            // Setting the flag first makes the click handling run only once and ends the flicker
            // loop.
            isClick = true;
            ZombieManager.Instance.KillAllZombie();
            
            AudioManager.Instance.PlaySuccessSfx();

            transform.DOScale(new Vector3(2f, 2f), moveDuration).SetEase(Ease.OutQuad);
            // The scale and move tweens share moveDuration, so the success callback runs once both
            // finish.
            transform.DOMove(new Vector3(-1.5f, 0), moveDuration).SetEase(Ease.OutQuad).OnComplete(delegate
            {
                AudioManager.Instance.PlayBgm(9);
                LVManager.Instance.GameEndSuccess();
            });
        }
    }
    #endregion
}
