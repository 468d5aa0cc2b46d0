/*
 * A fast zombie that vaults over the nearest tall plant it approaches, then walks normally without
 * its pole. While isHavePole is set, the normal move update only looks for a plant in range and
 * starts the jump. Animation events then call JumpToTargetCell, which either tweens the zombie
 * past the plant or, for a plant that cannot be jumped, cancels the jump and knocks the zombie
 * back dazed. They also call EndJump, which clears the pole state and may leave a pole obstacle in
 * the launch cell. Once the pole is gone, normal and charmed movement fall back to the base
 * updates.
 */
using DG.Tweening;
using UnityEngine;
public class PoleVaultingZombie : Zombie
{

    #region 生命周期

    [Header("撑杆僵尸")]
    [Tooltip("是否有撑杆棒子")]
    public bool isHavePole;

    [Header("僵尸部位")]
    [Tooltip("头部部分")]
    public GameObject[] headPart;

    [Tooltip("撑杆部分")]
    public GameObject[] polePart;

    [Tooltip("前手小臂")]
    public GameObject frontForearm;

    [Tooltip("前手")]
    public GameObject frontHand;

    [HideInInspector]
    public Plant jumpPlant;

    /// <summary>
    /// The cell the jump started from. It stays null when the jump begins beyond column 8, and
    /// EndJump leaves a pole in the soil only when it is set.
    /// </summary>
    public Cell callPoleCell;
    /// <summary>
    /// World x that the jump tween ends at: the target plant cell's x minus 0.8.
    /// </summary>
    private float jumpDistance;
    public override ZombieType zombieType => ZombieType.撑杆跳僵尸;
    /// <summary>
    /// 320 HP (180 + 80 + 20 + 40).
    /// </summary>
    public override float HPForLostHand => 180 + 80 + 20 + 40;
    /// <summary>
    /// 160 HP (50 + 70 + 30 + 10).
    /// </summary>
    public override float HPForLostHead => 50 + 70 + 30 + 10;

    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);

        // Cleared on every initialisation along with the pole and jump flags, so the zombie starts
        // with its pole and no pending obstacle.
        callPoleCell = null;

        isHavePole = true;
        isJumping = false;
    }

    protected override void TranslationToDieState()
    {
        base.TranslationToDieState();

        //取消撑杆部分
        for (int i = 0; i < polePart.Length; i++)
        {
            // The pole is hidden on death whether or not it was already used.
            polePart[i].SetActive(false);
        }
    }

    protected override void InitZombiePart()
    {
        base.InitZombiePart();
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(true);
        }

        for (int i = 0; i < polePart.Length; i++)
        {
            polePart[i].SetActive(true);
        }

        frontForearm.SetActive(true);
        frontHand.SetActive(true);
    }
    protected override void InitAnim()
    {
        base.InitAnim();

        anim.SetTrigger("StartRunTrig");
    }

    /// <summary>
    /// Starts at high speed; CancelJump drops it to normal speed once the pole is spent.
    /// </summary>
    protected override void InitMoveSpeed() =>SetHighMoveSpeed();
    protected override void NormalMoveUpdate()
    {
        // While the pole is held, the base move update is skipped and this branch only looks for a
        // plant to jump.
        if (isHavePole)
        {
            //跳跃中，不会检测
            if (isJumping) return;

            //没有植物不会检测
            if (PlantManager.Instance.plantList.Count == 0) return;

            // Nearest plant in the zombie's row. The checks below keep it only if it lies at most
            // jumpDetectDistance to the left or backDetectDistance to the right. For example, with
            // a jumpDetectDistance of 1, a plant 1.2 to the left is ignored for now.
            Plant _nearestPlant = PlantManager.Instance.GetPlantByLineMinDistance(currentCell.point.y, transform.position
               , jumpDetectDistance, backDetectDistance);
            //没有靠近的植物，不会检测
            if (_nearestPlant == null) return;

            //非常矮的植物，不会检测
            if (_nearestPlant.IsVeryShort) return;

            //忽略直接面前的、距离过远的
            if (transform.position.x - _nearestPlant.transform.position.x > jumpDetectDistance) return;
            if (transform.position.x - _nearestPlant.transform.position.x < -backDetectDistance) return;

            StartJump(_nearestPlant);
        }
        else
        {
            base.NormalMoveUpdate();
        }
    }
    protected override void CharmMoveUpdate()
    {
        if (isHavePole)
        {
            // A charmed zombie that still has its pole only calls DieWhenOutMap instead of the
            // base charmed update.
            DieWhenOutMap();
        }
        else
        {
            base.CharmMoveUpdate();
        }
    }



    private void StartJump(Plant _nearestPlant)
    {
        anim.SetTrigger("Jump");

        // Invincible from take-off until CancelJump clears it, whichever way the jump ends.
        isInvincible = true;
        isJumping = true;

        // Movement stops, so the DOTween move in JumpToTargetCell alone moves x during the vault.
        SetStopMove();

        jumpPlant = _nearestPlant;
        jumpDistance = jumpPlant.currentCell.position.x - 0.8f;

        // For example, a jump started in column 9 records no cell, so no pole is placed
        // afterwards.
        if (currentCell.point.x <= 8)
        {
            callPoleCell = currentCell;
        }
    }

    /// <summary>
    /// 动画事件：跳跃到植物目标格子
    /// </summary>
    public void JumpToTargetCell()
    {
        //植物不能被跳过则取消跳跃，变成僵尸头晕状态
        if (jumpPlant != null && jumpPlant.gameObject.activeSelf == true && jumpPlant.CanBeJump == false)
        {
            // The refusal needs the plant to still exist and be active, so a plant removed before
            // this event no longer blocks the vault. A refused zombie loses its pole, goes back to
            // moving, shows a dizzy effect and is pushed 1 unit to the right.
            CancelJump();
            TranslationToMoveState();

            anim.Play("移动动画");

            ParticleEft _vertigoParticleEft = GameObject.Instantiate(GameManager.Instance.GameConf.vertigoParticleEft);
            _vertigoParticleEft.InitParticleEft(headPart[0].transform.position);

            transform.position -= new Vector3(1, 0);

            AudioManager.Instance.PlayClipSfx();

        }
        else
        {
            //跳跃动作
            transform.DOMoveX(jumpDistance, 0.5f).SetEase(Ease.InQuad);

            AudioManager.Instance.PlayPoleJumpSfx();
        }
        
    }


    /// <summary>
    /// 动画事件：结束跳跃
    /// </summary>
    public void EndJump()
    {
        // CancelJump restores normal speed, clears invincibility and hides the pole before the
        // pole obstacle is placed.
        CancelJump();

        if (callPoleCell != null)
        {
            PoleInSoil _poleInSoil = PoolManager.Instance.
                GetObj(GameManager.Instance.GameConf.poleInSoil).GetComponent<PoleInSoil>();
            _poleInSoil.InitZombieObstacle(callPoleCell);
        }
    }

    private void CancelJump()
    {
        isInvincible = false;
        isHavePole = false;
        isJumping = false;

        SetNormalMoveSpeed();

        for (int i = 0; i < polePart.Length; i++)
        {
            polePart[i].SetActive(false);
        }
    }
    #endregion

    #region 技能表现
    protected override void CreateFallHand()
    {

        if (!isSmall)
        {
            ZombiePart _poleVaultingZombieHand = GameObject.Instantiate(GameManager.Instance.ZombieConf.poleVaultingZombieHand);
            // The dropped hand spawns at the forearm's position, and both the forearm and the hand
            // are then hidden.
            _poleVaultingZombieHand.InitZombiePart(frontForearm.transform.position);
        }

        //隐藏并播放切断手的音效
        frontHand.SetActive(false);
        frontForearm.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }

    protected override void CreateFallHead()
    {
        if (!isSmall)
        {
            ZombiePart _poleVaultingZombieHead = GameObject.Instantiate(GameManager.Instance.ZombieConf.poleVaultingZombieHead);
            // The first head part marks where the falling head appears, and then all head parts
            // are hidden.
            _poleVaultingZombieHead.InitZombiePart(headPart[0].transform.position);
        }

        //隐藏并播放切断头的音效
        for (int i = 0; i < headPart.Length; i++)
        {
            headPart[i].SetActive(false);
        }

        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    #endregion

}
