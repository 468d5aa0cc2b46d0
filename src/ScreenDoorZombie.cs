/*
 * A basic zombie variant that carries a screen door as shield armor and holds it with separate
 * hand parts. Each Update checks whether the door's armor HP has fallen to zero while the shield
 * flag is set. LostShieldAromr then hides the door and the holding hands, clears the animator's
 * door flag, and brings back the free forearm and hand if the hand is still attached.
 * ChangeHandWhenMove chooses which hand parts show while walking or eating, depending on whether
 * the door is still held, and death drops a held door as a falling part.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// 铁栅门僵尸
/// </summary>
public class ScreenDoorZombie : BasicZombie
{

    #region 生命周期

    [Header("铁栅门僵尸")]
    [Tooltip("铁栅门")]
    public ZombieShieldArmor screenDoor;
    [Tooltip("握门的手部分")]
    public GameObject[] holdDoorHandPart;

    public override ZombieType zombieType => ZombieType.铁栅门僵尸;
    public override ZombieShieldArmor shieldArmor => screenDoor;
    public override int ShieldArmorHP => screenDoor.currentArmorHP;

    protected override void Start()
    {
        base.Start();

        // The free forearm and hand start hidden because the holding hands take their place while
        // the door is held.
        frontForearm.SetActive(false);
        frontHand.SetActive(false);

    }

    protected override void Update()
    {
        base.Update();

        //检测铁栅门状态
        if (screenDoor.currentArmorHP <= 0 && isHaveShieldArmor)
        {
            // The shield flag, cleared inside LostShieldAromr, keeps this from running again on
            // later frames, and a small body skips the falling door prop.
            LostShieldAromr();

            if (!isSmall)
            {
                ZombiePart _fallScreenDoor = GameObject.Instantiate(GameManager.Instance.ZombieConf.fallScreenDoor);
                _fallScreenDoor.InitZombiePart(screenDoor.transform.position);
            }
        }
    }
    #endregion

    #region 僵尸零件
    protected override void InitZombiePart()
    {
        base.InitZombiePart();

        // Hidden after the base setup, so the holding hands rather than the free arm are visible
        // at start.
        frontForearm.SetActive(false);
        frontHand.SetActive(false);


        //握门的手
        for (int i = 0; i < holdDoorHandPart.Length; i++)
        {
            holdDoorHandPart[i].SetActive(true);
        }
    }


    protected override void InitAnim()
    {
        // The animator bool IsHaveScreenDoor is set to true after the base animation setup and
        // cleared again in LostShieldAromr.
        base.InitAnim();
        //铁栅门状态
        anim.SetBool("IsHaveScreenDoor", true);

    }


    /// <summary>
    /// 生成铁栅门
    /// </summary>
    protected override void InitArmor()
    {
        screenDoor.gameObject.SetActive(true);
        screenDoor.InitArmor();
        isHaveShieldArmor = true;
    }


    #endregion

    #region 矮化变身

    public override void TransToSmallBody()
    {
        // After the base transform, the door's armor HP is adjusted with judgeHPMultiple.
        base.TransToSmallBody();


        //矮小变身装甲值
        screenDoor.SetSmallArmorHP(judgeHPMultiple);

    }
    #endregion

    #region 行走 && 收手

    protected override void ChangeHandWhenMove(bool _isMove)
    {
        //有手 && 有铁栅门
        if (isHaveHand && isHaveShieldArmor)
        {
            // While holding the door, walking shows the holding hands, and eating hides them and
            // shows the forearm with the eating hand. The plain front hand stays hidden.
            for (int i = 0; i < holdDoorHandPart.Length; i++)
            {
                holdDoorHandPart[i].SetActive(_isMove);
            }

            frontHand.SetActive(false);
            frontForearm.SetActive(!_isMove);
            frontHandWhenEat.SetActive(!_isMove);
        }

        //有手 && 无铁栅门
        if (isHaveHand && !isHaveShieldArmor)
        {
            // Without the door, the holding hands stay hidden and the forearm always shows. The
            // front hand appears while walking and the eating hand while eating. When the hand is
            // gone, neither branch runs and nothing changes.
            for (int i = 0; i < holdDoorHandPart.Length; i++)
            {
                holdDoorHandPart[i].SetActive(false);
            }

            frontForearm.SetActive(true);
            frontHand.SetActive(_isMove);
            frontHandWhenEat.SetActive(!_isMove);
        }


    }

    #endregion


    #region 技能表现

    protected override void CreateFallHand()
    {
        if (!isSmall)
        {
            ZombiePart _basicZombieHand = GameObject.Instantiate(GameManager.Instance.ZombieConf.basicZombieHand);

            // The falling hand starts from the free forearm when there is no door, and from the
            // first holding-hand part otherwise.
            if (!isHaveShieldArmor) //没有铁栅门
                _basicZombieHand.InitZombiePart(frontForearm.transform.position);
            else//有铁栅门
                _basicZombieHand.InitZombiePart(holdDoorHandPart[0].transform.position);
        }

        //隐藏前手和被踩断的手
        for (int i = 0; i < holdDoorHandPart.Length; i++)
        {
            // Every hand-related part is hidden, whichever posture was showing.
            holdDoorHandPart[i].SetActive(false);
        }
        frontHand.SetActive(false);
        frontHandWhenEat.SetActive(false);
        frontForearm.SetActive(false);


        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    protected override void TranslationToDieState()
    {
        base.TranslationToDieState();


        //播放铁栅门掉落
        if (isHaveShieldArmor)
        {
            // Death drops the door only while it is still held, and only a full-size body spawns
            // the prop.
            if (!isSmall)
            {
                ZombiePart _fallScreenDoor = GameObject.Instantiate(GameManager.Instance.ZombieConf.fallScreenDoor);
                _fallScreenDoor.InitZombiePart(screenDoor.transform.position);
            }

            screenDoor.gameObject.SetActive(false);
        }
    }
    public override void TranslationToCharmState()
    {
        base.TranslationToCharmState();

        if (isHaveShieldArmor)
        {
            // The door turns to its charmed form only if it is still held.
            screenDoor.TurnToCharm();
        }
    }

    #endregion

    //收起装甲
    public override void LostShieldAromr()
    {
        base.LostShieldAromr();
        isHaveShieldArmor = false;
        screenDoor.gameObject.SetActive(false);

        //隐藏握门的手
        for (int i = 0; i < holdDoorHandPart.Length; i++)
        {
            holdDoorHandPart[i].SetActive(false);
        }

        //关闭铁栅门状态
        anim.SetBool("IsHaveScreenDoor", false);

        // The free arm comes back only if the hand has not already been lost.
        if (isHaveHand)
        {
            frontForearm.SetActive(true);
            frontHand.SetActive(true);
        }
    }
}
