/*
 * Drives the glove button. Clicking it or pressing 2 during a level takes a pooled glove that
 * follows the cursor; a right click, a second click or a finished move puts it back. A finished
 * move starts a cooldown shown by a filling mask, and during it a new pick-up only plays the fail
 * sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GloveUI : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    private Glove glove = null;
    private bool isInCd = false;

    [Tooltip("手套图像")]
    [SerializeField] private Transform gloveImg;
    [Tooltip("冷却时间")]
    public float cdTime = 10;
    [Tooltip("冷却计时器")]
    public float cdTimer = 0;

    [Tooltip("手套冷却遮罩")]
    [SerializeField] private Image gloveImgMask;

    private bool isGloveInHand = false;
    public bool IsGloveInHand
    {
        get { return isGloveInHand; }
        // Holding hides the button icon. Releasing shows it again, cancels any pending move and
        // returns the glove to the pool, so the next pick-up takes a glove from the pool again.
        set
        {
            isGloveInHand = value;
            if (isGloveInHand) gloveImg.gameObject.SetActive(false);
            else
            {
                gloveImg.gameObject.SetActive(true);
                if (glove != null)
                {
                    glove.CancellGrowPlant();
                    PoolManager.Instance.PushObj(GameManager.Instance.GameConf.glove, glove.gameObject);
                    glove = null;
                }
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha2))
            ClickGlove();

        if (IsGloveInHand)
        {
            if (Input.GetMouseButtonDown(1))
                IsGloveInHand = false;

            if (glove != null)
            {
                glove.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);   // 动态管理手套位置
                // Z is forced to 0 so the glove stays on the 2D plane after the screen-to-world
                // conversion.
                glove.transform.position = new Vector3(glove.transform.position.x,glove.transform.position.y, 0);
                // A completed move starts the cooldown and puts the glove away in the same frame.
                if (glove.isFinishTransplant)    // 完成移植
                {
                    EnterCd();
                    IsGloveInHand = false;
                }
            }
        }

        if (isInCd)
        {
            cdTimer -= Time.deltaTime;
            // With cdTime 10, after 4 seconds cdTimer is 6 and the mask fill is 0.6; the mask
            // hides once the timer reaches zero.
            gloveImgMask.fillAmount = cdTimer / cdTime;
            if (cdTimer <= 0)
            {
                isInCd = false;
                gloveImgMask.gameObject.SetActive(false);
            }
        }
    }
    private void EnterCd()
    {
        gloveImgMask.gameObject.SetActive(true);
        gloveImgMask.fillAmount = 1;
        cdTimer = cdTime;
        isInCd = true;

    }

    private void ClickGlove()
    {
        if (LVManager.Instance.isInGame)
        {
            if (!IsGloveInHand)
            {
                if (!isInCd)
                {
                    // 初始化手套
                    if (glove == null) glove = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.glove).GetComponent<Glove>();
                    glove.transform.SetParent(LVManager.Instance.transform);   // 设置父对象
                    glove.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
                    // A pooled glove may still carry true from its last use, so the flag is
                    // cleared before it is held.
                    glove.isFinishTransplant = false;

                    IsGloveInHand = true;
                    AudioManager.Instance.PlayChooseCardBeforeGameSfx();
                }
                else
                {
                    // A click during the cooldown only plays the fail sound and leaves the glove
                    // put away.
                    AudioManager.Instance.PlayChooseCardFailSfx();
                }
            }
            else
            {
                IsGloveInHand = false;
            }
        }
   
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ClickGlove();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering enlarges the icon to 1.1 times; leaving restores it to normal size.
        gloveImg.transform.localScale = new Vector2(1.1f, 1.1f);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        gloveImg.transform.localScale = new Vector2(1, 1);
    }
}
