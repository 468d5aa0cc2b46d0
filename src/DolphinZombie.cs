/*
 * Runs a dolphin released by a rider: InitZombie turns it to face front and puts it in water with
 * its shadow off and its masks sorted around its sprites, and each move update checks whether it
 * has left the map. FaceBack turns it 180° about Y, which the rider's EndJump uses.
 */
using UnityEngine;

/// <summary>
/// 海豚僵尸
/// </summary>
public class DolphinZombie : Zombie
{
    [Header("海豚僵尸")]
    [Tooltip("射击点")]
    public Transform shootTransform;

    [Tooltip("水波遮罩")]
    public SpriteMask waterMask;

    [Tooltip("死亡遮罩")]
    public SpriteMask underWaterMask;

    #region 继承的接口
    public override ZombieType zombieType => ZombieType.海豚僵尸;

    public override void InitZombie(int _lineNum, int _orderNum, Vector3 _pos)
    {
        base.InitZombie(_lineNum, _orderNum, _pos);

        FaceFront();

        EnterWater();
    }

    protected override void MoveUpdate()
    {
        base.MoveUpdate();

        DieWhenOutMap();
    }
    #endregion

    /// <summary>
    /// 下水动画事件
    /// </summary>
    public void EnterWater()
    {
        isInWater = true;

        //显示水波遮罩
        waterMask.gameObject.SetActive(true);
        // Both masks bracket this zombie's sprites: front one above its highest sorting order,
        // back one below its lowest.
        waterMask.GetComponent<SpriteRenderer>().sortingOrder = waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        waterMask.backSortingOrder = GetMinSrSortingOrder() - 1;

        //显示死亡遮罩
        underWaterMask.gameObject.SetActive(true);
        underWaterMask.frontSortingOrder = GetMaxSrSortingOrder() + 1;
        underWaterMask.backSortingOrder = GetMinSrSortingOrder() - 1;

        //关闭影子
        zombieShadow.SetActive(false);
    }

    private void FaceFront()
    {
        isFaceFront = true;
        // Identity rotation is the forward-facing pose, so FaceBack is its 180° counterpart.
        transform.rotation = Quaternion.identity;
    }
    public void FaceBack()
    {
        isFaceFront = false;
        transform.rotation = Quaternion.Euler(0, 180, 0);
    }

    public void ShootSoundWave()
    {

    }
}
