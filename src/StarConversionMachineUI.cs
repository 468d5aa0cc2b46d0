/*
 * Manages the star conversion machine slot. Picking it by click or key 6 outside cooldown takes a
 * held machine from the pool, hides the slot image and passes on the upcoming use number. Each
 * frame the held machine follows the cursor. When it reports a placement, the slot enters a
 * cooldown; cancelling skips the cooldown. The cooldown grows with the use count and is shown by a
 * mask whose fill shrinks to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class StarConversionMachineUI : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField, Tooltip("星光转换机图像")] Transform machineImg; // 星光转换机的物体
    [SerializeField, Tooltip("星光转换机冷却遮罩")] Image machineImgMask; // 冷却遮罩的物体
    private StarConversionMachineInHand machineInHand = null; // 手持的星光转换机
    private bool isInCd = false; // 是否在冷却
    /// <summary>
    /// Base cooldown; the actual cooldown is this times the number of completed placements.
    /// </summary>
    [Tooltip("初始冷却时间")] public float defaultCdTime =30;
    /// <summary>
    /// EnterCd overwrites cdTime and cdTimer, and neither is read before the first EnterCd, so
    /// their inspector values go unused.
    /// </summary>
    [Tooltip("冷却时间")] public float cdTime = 30;
    [Tooltip("冷却倒计时")] public float cdTimer = 30;
    /// <summary>
    /// Counts completed placements only, since cancelled holds never reach EnterCd.
    /// </summary>
    [Tooltip("使用次数")] public int useNum = 0;
    private bool isMachineInHand = false; // 持有星光转换机

    public bool IsMachineInHand
    {
        get => isMachineInHand;
        set
        {
            isMachineInHand = value;
            if (isMachineInHand)
                // 隐藏星光转换机
                machineImg.gameObject.SetActive(false);
            else
            {
                // 显示星光转换机
                machineImg.gameObject.SetActive(true);

                // 如果有手持的星光转换机
                if (machineInHand != null)
                {
                    // Returning the held object also removes its preview machine from the board.
                    machineInHand.PushSelfToPool(); // 星光转换机回池
                    machineInHand = null;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 主动触发选择星光转换机
        if (Input.GetKeyDown(KeyCode.Alpha6))
            ClickMachine();

        // 当持有星光转换机时
        if (IsMachineInHand)
        {
            // 鼠标点击右键取消星光转换机
            if (Input.GetMouseButtonDown(1))
                IsMachineInHand = false;

            // 不为空时跟随鼠标
            if(machineInHand != null)
            {
                machineInHand.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // z is forced to 0 because ScreenToWorldPoint with the mouse's zero depth returns
                // the camera's z.
                machineInHand.transform.position = new Vector3(machineInHand.transform.position.x, machineInHand.transform.position.y, 0);
                // 如果完成放置
                if (machineInHand.isFinishPlace)
                {
                    // Cooldown starts only on an actual placement; a right click or an
                    // out-of-range left click cancels without calling EnterCd.
                    EnterCd();
                    IsMachineInHand = false; // 取消持有星光转换机
                }
                else if(machineInHand.isOutOfRange&&Input.GetMouseButtonDown(0))
                {
                    IsMachineInHand = false; // 取消持有星光转换机
                }
            }
            
        }

        // 冷却计算
        if(isInCd)
        {
            // Example: with cdTime 60, after 15 seconds cdTimer is 45 and the mask fill is 0.75,
            // falling toward 0 as the timer runs out.
            cdTimer -= Time.deltaTime;
            //滤镜逐渐消失
            machineImgMask.fillAmount = cdTimer / cdTime;
            // 冷却结束
            if (cdTimer<=0)
            {
                isInCd = false;
                //滤镜消失
                machineImgMask.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 进入冷却
    /// </summary>
    void EnterCd()
    {
        // Example with defaultCdTime 30: the first placement gives useNum 1 and a 30 second
        // cooldown, the second 60, the third 90.
        useNum++;
        machineImgMask.gameObject.SetActive(true);
        machineImgMask.fillAmount = 1;
        isInCd = true;
        //根据使用次数增加冷却时间
        cdTime = defaultCdTime * useNum;
        cdTimer = cdTime;
    }

    // 点击星光转换机
    void ClickMachine()
    {
        // 在关卡中
        if (LVManager.Instance.isInGame)
        {
            // 没有手持星光转换机
            if (!IsMachineInHand)
            {
                // 冷却ok的时候
                if (!isInCd)
                {
                    // 手持的星光转换机为空，从对象池中取出
                    if (machineInHand == null)
                        machineInHand = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.starConversionMachineInHand)
                            .GetComponent<StarConversionMachineInHand>();
                    // 初始化星光转换机
                    machineInHand.InitStarConversionMachineInHand(useNum+1);
                    // 持有星光转换机
                    IsMachineInHand = true;
                    // 卡片拿起响
                    AudioManager.Instance.PlayChooseCardBeforeGameSfx();
                }
                else
                {
                    // 选择失败音效
                    AudioManager.Instance.PlayChooseCardFailSfx();
                }
            }
            else
            {
                // 取消持有星光转换机
                IsMachineInHand = false;
            }
        }
    }

    /// <summary>
    /// Clicking during cooldown plays a failure sound and takes nothing from the pool; clicking
    /// while already holding cancels the hold.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        ClickMachine(); // 点击选择星光转换机
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // 设置大小，高亮
        machineImg.transform.localScale = new Vector2(1.1f, 1.1f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // 复原
        machineImg.transform.localScale = new Vector2(1, 1);
    }
    }
