/*
 * Runs a basic zombie on a duck tube that switches between a land look and a water look as it
 * walks. In water its legs and shadow are hidden, the water and under-water masks are shown and
 * sorted around its sprites, and a splash effect and sound play. A lost hand in water drops no
 * prop, and a lost head drops a water prop unless the body is small. InitZombie picks the starting
 * look from its spawn cell, and MoveUpdate switches it at pool crossings; the bucket and cone
 * subclasses add only a helmet.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class DuckyTubeZombie : BasicZombie
{
    [Header("鸭子救生圈僵尸")]
    [Tooltip("腿部")]
    public List<GameObject> legPartList;

    [Tooltip("水波遮罩")]
    public SpriteMask waterMask;

    [Tooltip("死亡遮罩")]
    public SpriteMask underWaterMask;

    #region 继承的接口
    public override ZombieType zombieType => ZombieType.鸭子救生圈僵尸;

    public override bool IsWaterZombie => true;

    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);

        // The under-water mask starts off; EnterWater turns it on and EnterLand leaves it
        // unchanged, so a land spawn keeps it hidden.
        underWaterMask.gameObject.SetActive(false);

        //判断是否在水路上
        currentCell = CellManager.Instance.GetCellByWorldPos(transform.position);
        if (currentCell.cellType == CellType.池水) EnterWater();
        else EnterLand();
    }

    protected override void InitZombiePart()
    {
        base.InitZombiePart();

        // Turns the legs back on in case EnterWater had hidden them.
        for (int i=0;i<legPartList.Count; i++)
        {
            legPartList[i].SetActive(true);
        }
    }

    protected override void HideHideSort()
    {
        base.HideHideSort();

        for (int i=0;i<legPartList.Count;i++)
        {
            legPartList[i].SetActive(true);
        }
        // Both masks are turned off as well as what the base hides.
        waterMask.gameObject.SetActive(false);
        underWaterMask.gameObject.SetActive(false);
    }

    protected override void MoveUpdate()
    {
        base.MoveUpdate();

        // Entering and leaving the pool are both edge-triggered on isInWater, so splash effects
        // and sounds fire once per crossing. More than 2 units past the first column's centre
        // counts as out of the pool, whatever that cell is.
        bool isOutOfPool = currentCell.point.x == 0 && Mathf.Abs(transform.position.x - currentCell.position.x) > 2;
        if (currentCell.cellType == CellType.池水 && !isInWater && !isOutOfPool)
        {
            EnterWater();
        }

        if ((currentCell.cellType != CellType.池水 || isOutOfPool) && isInWater)
        {
            EnterLand();
        }
    }
    #endregion

    #region 生成僵尸位
    protected override void CreateFallHand()
    {
        // In water the front arm parts just vanish with a sound and no prop spawns.
        if (isInWater)
        {
            frontHand.SetActive(false);
            frontHandWhenEat.SetActive(false);
            frontForearm.SetActive(false);

            AudioManager.Instance.PlayZombieLostPartSfx();
        }
        else
        {
            base.CreateFallHand();
        }
    }

    protected override void CreateFallHead()
    {
        if (isInWater)
        {
            // A small body drops no head; either way every head part is hidden.
            if (!isSmall)
            {
                ZombiePart fallHeadPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.waterBasicZombieHead);
                fallHeadPart.InitZombiePart(headPart[0].transform.position);
            }
            for (int i = 0; i < headPart.Length; i++)
            {
                headPart[i].SetActive(false);
            }

            AudioManager.Instance.PlayZombieLostPartSfx();
        }
        else
        {
            base.CreateFallHead();
        }
    }
    #endregion

    private void EnterWater()
    {
        isInWater = true;

        anim.SetBool("IsInWater", true);

        //显示水波遮罩
        waterMask.gameObject.SetActive(true);
        // Masks are sorted after activation: front one above this zombie's highest sprite order,
        // back one below its lowest.
        waterMask.GetComponent<SpriteRenderer>().sortingOrder = waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.backSortingOrder = GetMinSrSortingOrder() - 1;

        //显示死亡遮罩
        underWaterMask.gameObject.SetActive(true);
        underWaterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        underWaterMask.backSortingOrder = GetMinSrSortingOrder() - 1;

        //关闭腿部
        for (int i = 0; i < legPartList.Count; i++)
        {
            legPartList[i].SetActive(false);
        }

        //关闭影子
        zombieShadow.SetActive(false);

        //生成入水粒子
        ParticleEft enterWaterEft = GameObject.Instantiate(GameManager.Instance.GameConf.zombieEnterWaterEft);
        enterWaterEft.InitParticleEft(waterMask.transform.position);
        // Splash sorts at the top of its row's 1000-wide band. Example: row y = 1 gives 4999.
        enterWaterEft.InitSort(5000 - currentCell.point.y * 1000 + 999);

        AudioManager.Instance.PlayZombieEnterWaterSfx();
    }
    private void EnterLand()
    {
        // Plays no effect or sound and leaves the under-water mask as it is.
        isInWater = false;

        anim.SetBool("IsInWater", false);

        //关闭水波遮罩
        waterMask.gameObject.SetActive(false);

        //显示腿部
        for (int i = 0; i < legPartList.Count; i++)
        {
            legPartList[i].SetActive(true);
        }

        //显示影子
        zombieShadow.SetActive(true);
    }

    public override void TransToSmallBody()
    {
        base.TransToSmallBody();
        // Moves both masks to fixed heights shifted by smallBodyAnimOffset so the waterline
        // follows the shrunken body.
        waterMask.transform.localPosition = new Vector3(waterMask.transform.localPosition.x, -0.75f + smallBodyAnimOffset);
        underWaterMask.transform.localPosition = new Vector3(underWaterMask.transform.localPosition.x, -2 + smallBodyAnimOffset);
    }
}
