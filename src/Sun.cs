using DG.Tweening;
using UnityEngine;

/// <summary>
/// 星光：从天上落下或从植物中跳出，点击后飞向星光计数并加上自己的星光值
/// </summary>
public class Sun : MonoBehaviour
{
    [Tooltip("星光值")]
    public int sunPoint = 25;
    [Tooltip("从天上落下的速度")]
    public float fallSpeed = 1.5f;
    [Tooltip("飞向星光计数的时间")]
    public float moveToTextDuration = 0.5f;

    private SpriteRenderer sr;
    private bool isClick;

    private void Awake()
    {
        sr = GetComponentInChildren<SpriteRenderer>();
    }

    /// <summary>初始化星光</summary>
    public void InitSun()
    {
        // A reused light drops the tweens and click of its last life.
        transform.DOKill();
        isClick = false;
        transform.SetParent(SunManager.Instance.transform);
        // Later lights draw over earlier ones.
        sr.sortingOrder = SunManager.Instance.SunSort;
        SunManager.Instance.SunSort++;
    }

    /// <summary>从植物中跳出</summary>
    public void JumpFrom(Vector3 _startPos)
    {
        Utils.ParabolaMove(transform, _startPos, 0.3f, 0.7f, 1);
    }

    /// <summary>从天上直线落下</summary>
    public void LinearTo(Vector3 _targetPos)
    {
        transform.DOMove(_targetPos, Vector3.Distance(transform.position, _targetPos) / fallSpeed);
    }

    private void OnMouseDown()
    {
        // One click only: the light flies to the counter and adds its points when it arrives.
        if (isClick) return;
        isClick = true;

        AudioManager.Instance.PlayClickStarLightSfx();
        CardUIManager.Instance.CalcSunPointTextPosition();
        transform.DOKill();
        transform.DOMove(CardUIManager.Instance.GetSunPointTextPos(), moveToTextDuration).OnComplete(() =>
        {
            SunManager.Instance.AddSun(sunPoint);
            PoolManager.Instance.PushObj(PrefabForPoolObj(), gameObject);
        });
    }

    /// <summary>
    /// 对象池标识：图像和自己相同的星光预制体
    /// </summary>
    private GameObject PrefabForPoolObj()
    {
        GameConf gameConf = GameManager.Instance.GameConf;
        GameObject[] starLights = { gameConf.smallStarLight, gameConf.mediumStarLight, gameConf.bigStarLight, gameConf.moonLight };
        for (int i = 0; i < starLights.Length; i++)
        {
            if (starLights[i].GetComponentInChildren<SpriteRenderer>().sprite == sr.sprite) return starLights[i];
        }
        return gameConf.mediumStarLight;
    }
}
