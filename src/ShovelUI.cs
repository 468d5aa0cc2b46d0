/*
 * Handles the shovel slot in the level UI. Clicking the slot or pressing 1 takes a shovel from the
 * pool, hides the slot icon and moves the shovel with the cursor each frame. Setting
 * IsShovelInHand to false is the only place the shovel goes back to the pool: it shows the icon,
 * clears the highlight and pushes the shovel. That happens on a right click, on a second click or
 * key press, or once Shovel reports a finished removal.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShovelUI : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] Transform shovelImg; // 铲子的物体
    private Shovel shovel = null; // 手持的铲子
    private bool isShovelInHand = false;
    public Plant targetPlant = null; // 目标植物

    public bool IsShovelInHand
    {
        get => isShovelInHand;
        // Setting the property has side effects in both directions, which is why callers set it
        // instead of the private field.
        set
        {
            isShovelInHand = value;
            if (isShovelInHand)
                // 隐藏铲子
                shovelImg.gameObject.SetActive(false);
            
            else
            {
                // 显示铲子
                shovelImg.gameObject.SetActive(true);
                // 如果有手持的铲子
                if(shovel != null)
                {
                    shovel.CancellRemovePlant();  // 铲子取消铲除状态
                    // 销毁铲子
                    PoolManager.Instance.PushObj(GameManager.Instance.GameConf.shovel, shovel.gameObject); 
                    // Cleared so the next pick pulls an object from the pool instead of reusing
                    // the one just returned.
                    shovel = null;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 主动触发选择铲子
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // ClickShovel acts only while LVManager reports being in a level; when a shovel is
            // already held, it puts the shovel away.
            ClickShovel();
        }

        // 当持有铲子时
        if (IsShovelInHand)
        {
            // 鼠标点击右键取消铲子
            if (Input.GetMouseButtonDown(1))
                IsShovelInHand = false;
            // shovel不为空时
            if(shovel != null)
            {
                // 铲子跟随鼠标
                shovel.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // ScreenToWorldPoint with the mouse's zero depth gives a point at the camera's z,
                // so z is reset to 0 to keep the shovel on the board plane.
                shovel.transform.position = new Vector3(shovel.transform.position.x, shovel.transform.position.y, 0);

                // 如果铲除植物完成
                if (shovel.isFinishRemove)
                {
                    // ClickShovel resets isFinishRemove on every pick, because a pooled shovel can
                    // still carry true from its last removal and would otherwise be put away on
                    // its first frame.
                    IsShovelInHand = false; // 取消持有铲子
                }
            }    
        }
    }

    // 点击铲子
    void ClickShovel()
    {
        // 在关卡中
        if (LVManager.Instance.isInGame)
        {
            // 没有手持铲子
            if (!IsShovelInHand)
            {
                // 如果铲子为空，从对象池中取出
                if (shovel == null)
                    shovel = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.shovel).GetComponent<Shovel>();
                // 设置铲子的父物体为关卡管理器
                shovel.transform.SetParent(LVManager.Instance.transform);
                // 设置铲子的层级
                shovel.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                // 重置铲除植物标志为false
                shovel.isFinishRemove = false;
                // 持有铲子
                IsShovelInHand = true;
                // 播放铲子音效
                AudioManager.Instance.PlayShovelSfx();
            }
            else
            {
                // 取消持有铲子
                IsShovelInHand = false;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ClickShovel(); // 点击选择铲子
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // 设置大小，高亮
        shovelImg.transform.localScale = new Vector2(1.1f, 1.1f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // 复原
        shovelImg.transform.localScale = new Vector2(1, 1);
    }
}
