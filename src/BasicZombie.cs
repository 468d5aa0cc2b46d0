/*
 * The basic zombie body, which controls which head and arm sprites are visible as it walks, eats
 * and loses parts. The front hand swaps between its walking and eating versions through
 * ChangeHandWhenMove. Losing the arm sets isHaveHand to false, so later swaps leave both hand
 * sprites hidden.
 */
using UnityEngine;

public class BasicZombie : Zombie
{
    [Header("僵尸部位")]
    [Tooltip("头部部分")]
    public GameObject[] headPart;
    [Tooltip("前手小臂")]
    public GameObject frontForearm;
    [Tooltip("前手")]
    public GameObject frontHand;
    [Tooltip("啃咬前手")]
    public GameObject frontHandWhenEat;

    public override ZombieType zombieType => ZombieType.普通僵尸;

    //初始化身体部分
    protected override void InitZombiePart()
    {
        base.InitZombiePart();
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(true);
        }
        frontForearm.SetActive(true);
        frontHand.SetActive(true);
        frontHandWhenEat.SetActive(false);
    }

    protected override void InitAnim()
    {
        base.InitAnim();
        anim.SetTrigger("StartMoveTrig");
        // Random.Range with int bounds excludes the maximum, so rdmIndex is 0 or 1. Each walk
        // animation is therefore chosen about half the time.
        int rdmIndex = Random.Range(0, 2);
        if (rdmIndex == 0)
            anim.SetBool("IsMove1", true);
        else
            anim.SetBool("IsMove1", false);
    }

    /// <summary>
    /// Shows every part, including the eating hand. HideHideSort then hides only the eating hand
    /// again.
    /// </summary>
    protected override void ShowHideSort()
    {
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(true);
        }
        frontForearm.SetActive(true);
        frontHand.SetActive(true);
        frontHandWhenEat.SetActive(true);
    }
    protected override void HideHideSort()
    {
        frontHandWhenEat.SetActive(false);
    }

    //当移动时更改手的改变
    protected override void ChangeHandWhenMove(bool _isMove)
    {
        if (isHaveHand == true)
        {
            frontHand.SetActive(_isMove);
            frontHandWhenEat.SetActive(!_isMove);
        }
    }
    //创造掉落的手
    protected override void CreateFallHand()
    {
        // Cleared first so that ChangeHandWhenMove stops re-enabling the hand sprites after the
        // arm has fallen.
        isHaveHand = false;
        frontHand.SetActive(false);
        frontHandWhenEat.SetActive(false);
        frontForearm.SetActive(false);
        if (!isSmall)
        {
            ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.basicZombieHand);
            // The falling hand spawns at the forearm's position. Reading the position after
            // SetActive(false) still works, because a transform's position does not depend on
            // whether it is active.
            zb.InitZombiePart(frontForearm.transform.position);
        }
        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    //创造掉落的头
    protected override void CreateFallHead()
    {
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(false);
        }
        if (!isSmall)
        {
            ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.basicZombieHead);
            zb.InitZombiePart(headPart[0].transform.position);
        }
        AudioManager.Instance.PlayZombieLostPartSfx();
    }
}
