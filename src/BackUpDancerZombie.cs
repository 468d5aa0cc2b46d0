/*
 * A summoned backup dancer that rises out of the ground beside a DancingZombie and moves in step
 * with it while linked. The leader calls InitZombieByCall after InitZombie, then drives EnterStep,
 * EnterMove and EnterWait through canMove. Once charm or a reset cuts the link, the dancer moves
 * at normal speed on its own. Losing the head or hands hides every sprite in that group and,
 * unless the body is small, spawns a falling part.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackUpDancerZombie : Zombie
{
    [Tooltip("头部部分")]
    public GameObject[] headPart;
    [Tooltip("手臂部分")]
    public GameObject[] handPart;
    [Header("舞伴僵尸")]
    [Tooltip("是否连接着舞王")]
    public bool isLink = false;

    [HideInInspector]
    public bool canMove = true;

    [HideInInspector]
    public DancingZombie dancingZombie = null;
    [Tooltip("出现时间")]
    public float appearTime = 1f;

    /// <summary>
    /// The animator transform's local position, recorded in OnEnable so that InitAnim can put it
    /// back whenever the zombie is initialized.
    /// </summary>
    private Vector2 animPos;

    public override ZombieType zombieType => ZombieType.舞伴僵尸;


    /// <summary>
    /// This walking speed equals the value DancingZombie uses in EnterMoveState, so linked dancers
    /// keep pace with the leader.
    /// </summary>
    float currentSpeed = 0.6f;


    protected override void OnEnable()
    {
        base.OnEnable();
        animPos = anim.transform.localPosition;
    }

    //初始化身体部分
    protected override void InitZombiePart()
    {
        base.InitZombiePart();
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(true);
        }
        for (int i = 0; i < handPart.Length; i++)
        {
            handPart[i].SetActive(true);
        }
    }
    //初始化动画
    protected override void InitAnim()
    {
        defaultAnimSpeed = 1f;
        anim.speed = defaultAnimSpeed;
        anim.transform.localScale = new Vector3(1f, 1f, 1f);
        anim.transform.localPosition = animPos;
    }

    //创造掉落的手
    protected override void CreateFallHand()
    {
        if (!isSmall)
        {
            ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.backUpDancerZombieHand);
            zb.InitZombiePart(handPart[0].transform.position);
        }
        for (int i = 0; i < handPart.Length; i++)
        {
            handPart[i].SetActive(false);
        }
        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    //创造掉落的头
    protected override void CreateFallHead()
    {
        if (!isSmall)
        {
            ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.backUpDancerZombieHead);
            zb.InitZombiePart(headPart[0].transform.position);
        }
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(false);
        }
        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    //转变为魅惑状态
    public override void TranslationToCharmState()
    {
        base.TranslationToCharmState();
        // The link is broken only when the leader is not also charmed. If both are charmed, they
        // stay linked and keep moving as a group.
        if (dancingZombie != null && dancingZombie.isBeCharm == false)
            CancelLinkWithDancing();
    }


    //外界召唤时的初始化
    public void InitZombieByCall(DancingZombie _dancingZombie)
    {
        anim.SetBool("IsLink", true);
        isLink = true;
        canMove = false;


        isInSoil = true;
        dancingZombie = _dancingZombie;
        SetStopMove();
        CreateDirt();
        // The rise starts 2.4 units below the spawn point and lasts appearTime.
        // DelayCancelIsInSoil clears isInSoil after that same duration.
        MoveFromDownToUp(new Vector3(0f, -2.4f), 0.4f, appearTime, transform.position - new Vector3(0f, 2.4f));
        StartCoroutine(DelayCancelIsInSoil());
    }

    //创造土壤特效
    void CreateDirt()
    {
        DirtEft dirtEft = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.dirtEft).GetComponent<DirtEft>();
        dirtEft.InitEft(transform.position);
        dirtEft.InitSort(GetMaxSrSortingOrder());
        AudioManager.Instance.PlayMineDirtSfx();
    }
    //由出土状态转变为正常状态
    IEnumerator DelayCancelIsInSoil()
    {
        yield return new WaitForSeconds(appearTime);
        isInSoil = false;
    }
    //进入前进状态
    public void EnterStep()
    {
        anim.SetBool("IsSteping", true);
        SetStopMove();
    }
    //进入移动状态
    public void EnterMove()
    {
        anim.SetBool("IsSteping", false);
        // While linked, the speed is set only if the leader has allowed movement through canMove.
        // A false canMove leaves the current speed unchanged.
        if (isLink == true)
        {
            if (canMove == true)
                SetMoveSpeedValue(currentSpeed);
        }
        else
        {
            SetNormalMoveSpeed();
        }
    }
    //进入等待状态
    public void EnterWait()
    {
        anim.SetBool("IsSteping", false);
        SetStopMove();
    }
    //取消与舞王的链接
    public void CancelLinkWithDancing()
    {
        if (dancingZombie != null && dancingZombie.backZombieList.Contains(this))
        {
            //将王指向此舞伴的位置 设为null
            dancingZombie.backZombieList[dancingZombie.backZombieList.IndexOf(this)] = null;
        }
        anim.SetBool("IsLink", false);
        dancingZombie = null;
        isLink = false;
        canMove = true;
    }


    //僵死的语言
    protected override void TheLanguageOfDeath()
    {
        // On death, a linked dancer heals its leader if the leader is active and still above its
        // head-loss threshold. The leader's max HP rises by 100 and it heals 100.
        if (isLink == true && dancingZombie != null && dancingZombie.gameObject.activeSelf == true && dancingZombie.currentHP > dancingZombie.HPForLostHead)
        {
            dancingZombie.maxHP += 100;
            dancingZombie.HealingHP(100);
        }
    }
    //重置状态
    protected override void ResetState()
    {
        base.ResetState();
        // Unlinks on reset so that a reused dancer carries no leftover leader reference.
        CancelLinkWithDancing();
    }
}
