/*
 * Runs a lane cart that waits in one row until a zombie from that row enters its trigger, then
 * drives right and removes every zombie it touches. Start places the cart on its row's cell
 * through CellManager. OnTriggerEnter2D skips dying, charmed and other-row zombies, launches the
 * cart on the first match, and then crushes the zombie or sends it to the pool, depending on
 * cartType. The isStart flag makes StartCart run only once, while each later zombie is still hit,
 * and the cart is destroyed five seconds after launch.
 */
using UnityEngine;

/// <summary>
/// 小推车
/// </summary>
public class Cart : MonoBehaviour
{
    /// <summary>失控的推车车辆类型</summary>
    [SerializeField]
    private CartType cartType = CartType.草地小推车;
    /// <summary>
    /// 组件
    /// </summary>
    private Rigidbody2D rb;

    /// <summary>
    /// 推车所在的行
    /// </summary>
    public int lineNum;

    /// <summary>
    /// 开始时的粒子特效
    /// </summary>
    public ParticleSystem starParticle;

    /// <summary>
    /// 当前格子
    /// </summary>
    public Cell currentCell;

    /// <summary>是否启动</summary>
    private bool isStart;

    /// <summary>
    /// 泳池清理车
    /// </summary>
    [Tooltip("图像")]
    public SpriteRenderer waterClearSr;
    [Tooltip("水面遮罩")]
    public GameObject waterMask;
    [Tooltip("阴影")]
    public GameObject shadow;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        // This replaces any inspector value with the first ParticleSystem found on this object or
        // its children.
        starParticle = GetComponentInChildren<ParticleSystem>();
    }

    private void Start()
    {
        starParticle.gameObject.SetActive(false);  //开始时粒子失效
        isStart = false;
        PutSelfToLine(lineNum);  //开始时初始化在谁这一行上
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Zombie>() != null)
        {
            if (collision.GetComponent<Zombie>().isDying) return;  //如果正在死亡则无影响
            if (collision.GetComponent<Zombie>().isBeCharm) return;  //魅惑没有影响
            // Rows are compared by the zombie cell's point.y against lineNum, the same index
            // PutSelfToLine passes to CellManager.
            if (collision.GetComponent<Zombie>().currentCell.point.y != lineNum) return;  //只能碾压同行僵尸
            // The zombie that launches the cart is handled in this same call, so the first hit is
            // not lost to the launch.
            if (!isStart) StartCart();  //如果没有启动则启动
            var zombie = collision.GetComponent<Zombie>();
            if (cartType == CartType.草地小推车 || cartType == CartType.屋顶小推车)
            {
                zombie.DieByCart();  //碾压自己同行的僵尸
                AudioManager.Instance.PlayCrushZombieSfx();  //播放撞击丧尸音效
            }
            // A pool cart sends zombies back to the pool instead of calling DieByCart. A cart type
            // that matches neither branch launches but affects no zombie.
            if (cartType == CartType.泳池清理车)
            {
                zombie.PushSelfToPool();  //清理自己同行的僵尸
                AudioManager.Instance.PlayWaterClearZombieSfx();  //播放撞击泳池机器人音效
            }
        }
    }

    /// <summary>
    /// 推车行动
    /// </summary>
    private void StartCart()
    {
        isStart = true;
        // The cart moves 6 units per second to the right, so with no drag it covers about 30 units
        // in its 5-second lifetime.
        rb.velocity = new Vector3(6, 0);  //冲出去
        starParticle.gameObject.SetActive(true);  //启动粒子
        switch (cartType)
        {
            case CartType.草地小推车:
                AudioManager.Instance.PlayCartSfx();  //播放音效
                break;
            case CartType.泳池清理车:
                waterMask.SetActive(true);  //开启水面遮罩
                shadow.SetActive(false);  //关闭阴影
                // Only the sprite's local y changes, to animYWhenStart, and its local x stays as
                // it was.
                waterClearSr.transform.localPosition = new Vector3(waterClearSr.transform.localPosition.x, animYWhenStart);
                AudioManager.Instance.PlayWaterClearCarSfx();  //播放泳池清理车启动的音效
                break;
            // A roof cart only moves and shows particles here. It crushes zombies as the lawn cart
            // does in OnTriggerEnter2D.
            case CartType.屋顶小推车:
                break;
        }
        // The cart is destroyed, not pooled, 5 seconds after launch wherever it is.
        Destroy(gameObject, 5f);  //5秒后销毁
    }

    /// <summary>一开始就直接被初始化在某一行上</summary>
    private void PutSelfToLine(int _lineNum)
    {
        currentCell = CellManager.Instance.GetCellByLineNum(_lineNum);
        // The scene's x is kept and only y is snapped to the cell's world position.
        transform.position = new Vector3(transform.position.x, currentCell.position.y);  //初始化时y坐标修改
    }

    #region 泳池清理车
    /// <summary>启动后的动画垂直位置</summary>
    [Header("泳池清理车")]
    [Tooltip("启动后的动画垂直位置")]
    public float animYWhenStart;
    #endregion
}
