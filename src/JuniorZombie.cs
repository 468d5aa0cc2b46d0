/*
 * A zombie that carries a textbook as shield armor and leaves a schoolbag obstacle in its cell
 * when it dies. Each Update runs the base update and then checks whether the textbook's armor HP
 * has reached zero while the shield flag is still set. On that change it drops the armor, spawns a
 * fragment effect unless the body is small, and plays a crush sound. The isHaveShieldArmor flag is
 * set in InitArmor and cleared in LostShieldAromr, so the change runs once. The same flag decides
 * whether death and charm also act on the textbook.
 */
using DG.Tweening;
using UnityEngine;

public class JuniorZombie : Zombie
{


    #region 生命周期

    //小学生课本
    [Header("小学生课本")]
    [Tooltip("小学生课本")]
    public ZombieShieldArmor juniorTextbook;

    [Tooltip("头")]
    public GameObject head;
    [Tooltip("手")]
    public GameObject hand;

    public override ZombieType zombieType => ZombieType.小学生僵尸;

    protected override float attackDistance => 0.9f;

    public override ZombieShieldArmor shieldArmor => juniorTextbook;

    /// <summary>
    /// Reads the textbook's live armor HP, so the value follows whatever damage the armor has
    /// taken.
    /// </summary>
    public override int ShieldArmorHP => juniorTextbook.currentArmorHP;

    protected override void Update()
    {
        base.Update();

        DetectJuniorTextbookUpdate();
    }

    private void DetectJuniorTextbookUpdate()
    {
        // Both conditions are needed: HP at or below zero stays true after the armor is gone, and
        // the flag, cleared inside LostShieldAromr, stops the effect and sound from repeating
        // every frame.
        if (juniorTextbook.currentArmorHP <= 0 && isHaveShieldArmor)
        {
            LostShieldAromr();

            // Only a full-size body spawns fragments; a small body still loses the armor and plays
            // the sound.
            if (!isSmall)
            {
                ParticleEft particleEft = GameObject.Instantiate(GameManager.Instance.GameConf.starNewspaperFragment);
                particleEft.InitParticleEft(juniorTextbook.transform.position);
            }

            AudioManager.Instance.PlayNewspaperCrushSfx();

        }
    }

    #endregion


    #region 僵尸零件

    protected override void ShowHideSort()
    {
        base.ShowHideSort();

        head.SetActive(true);
        hand.SetActive(true);
    }
    protected override void InitAnim()
    {
        base.InitAnim();
        anim.SetTrigger("StartMoveTrig");
    }
    protected override void InitArmor()
    {
        juniorTextbook.gameObject.SetActive(true);
        juniorTextbook.InitArmor();
        // Setting the flag here arms the per-frame break check and the textbook handling in death
        // and charm.
        isHaveShieldArmor = true;
    }
    public override void TransToSmallBody()
    {
        base.TransToSmallBody();

        // Passes judgeHPMultiple so the textbook's armor HP is adjusted for the small body as
        // well.
        juniorTextbook.SetSmallArmorHP(judgeHPMultiple);

    }

    /// <summary>
    /// 是否能放置食人书包
    /// </summary>
    /// <returns></returns>
    private bool CanPlaceSchoolBag()
    {
        bool can = true;
        // currentCell is refreshed from the current position, so the check uses the cell the
        // zombie stands in at that moment.
        currentCell = CellManager.Instance.GetCellByWorldPos(transform.position);

        //障碍物
        for (int i = 0; i < ToolManager.Instance.zombieObstacleList.Count; i++)
        {
            // Any zombie obstacle already born in this cell blocks placement, and the first match
            // ends the search.
            if (ToolManager.Instance.zombieObstacleList[i].bornCell == currentCell)
            {
                can = false;
                break;
            }
        }

        return can;
    }
    #endregion


    #region 状态切换
    protected override void TranslationToDieState()
    {
        base.TranslationToDieState();

        // Only a zombie still holding its textbook drops a falling textbook part, and the live
        // armor object is hidden so it does not stay on the body.
        if (isHaveShieldArmor)
        {
            ZombiePart _fallJuniorTextbook = GameObject.Instantiate(GameManager.Instance.ZombieConf.fallJuniorTextbook);
            _fallJuniorTextbook.InitZombiePart(juniorTextbook.transform.position);
            juniorTextbook.gameObject.SetActive(false);
        }
    }
    public override void TranslationToCharmState()
    {
        base.TranslationToCharmState();

        if (isHaveShieldArmor)
        {
            // The armor is switched to its charmed form as well, but only while it is still held.
            juniorTextbook.TurnToCharm();
        }
    }

    #endregion


    #region 技能表现

    protected override void CreateFallHand()
    {
        // A small body skips the falling hand prop but still hides the hand and plays the sound.
        if (!isSmall)
        {
            ZombiePart _juniorZombieHand = GameObject.Instantiate(GameManager.Instance.ZombieConf.juniorZombieHand);
            _juniorZombieHand.InitZombiePart(hand.transform.position);
        }

        hand.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    protected override void CreateFallHead()
    {
        if (!isSmall)
        {
            ZombiePart _juniorZombieHead = GameObject.Instantiate(GameManager.Instance.ZombieConf.juniorZombieHead);
            _juniorZombieHead.InitZombiePart(head.transform.position);
        }

        head.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    #endregion


    #region 死亡言行

    /// <summary>
    /// At death a pooled schoolbag obstacle is set up on the zombie's cell, unless an obstacle was
    /// already born there.
    /// </summary>
    protected override void TheLanguageOfDeath()
    {
        //放置食人书包
        if (CanPlaceSchoolBag())
        {
            // The schoolbag is taken from the pool only once a cell is found, so it is always placed.
            currentCell = CellManager.Instance.GetCellByWorldPos(transform.position);
            if (currentCell != null)
            {
                JuniorSchoolbag _juniorSchoolbag = PoolManager.Instance.
                    GetObj(GameManager.Instance.GameConf.juniorSchoolbag).GetComponent<JuniorSchoolbag>();
                //食人书包
                _juniorSchoolbag.InitZombieObstacle(currentCell);
            }
        }
    }

    #endregion

    public override void LostShieldAromr()
    {
        // Beyond the base handling, this clears the shield flag and hides the textbook, which
        // stops the per-frame break check and makes death and charm skip the textbook.
        base.LostShieldAromr();
        isHaveShieldArmor = false;
        juniorTextbook.gameObject.SetActive(false);
    }
}
