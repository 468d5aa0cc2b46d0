/*
 * Duck-tube zombie whose bucket helmet soaks up damage before the body. LostCurrentHP sends each
 * hit to the helmet first and passes only the overflow to currentHP. When the helmet reaches zero,
 * a floating bucket drops if the body is full size, the armor flag clears and hits sound basic
 * again.
 */
using UnityEngine;

/// <summary>
/// 铁桶鸭子救生圈僵尸
/// </summary>
public class DuckyTubeBucketheadZombie : DuckyTubeZombie
{
    [Header("铁桶僵尸")]
    [Tooltip("铁桶头盔")]
    public ZombieHelmetArmor buckethead;

    #region 继承的接口
    public override ZombieType zombieType => ZombieType.鸭子救生圈铁桶僵尸;

    public override int HelmetArmorHP => buckethead.currentArmorHP;

    protected override void InitArmor()
    {
        buckethead.gameObject.SetActive(true);
        buckethead.InitArmor();

        isHaveHelmetArmor = true;

        bulletHitSfxType = BulletHitSfxType.铁质打击音效;//子弹打击声
    }
    public override void TransToSmallBody()
    {
        base.TransToSmallBody();
        // Helmet HP is scaled by the same multiple as the shrunken body.
        buckethead.SetSmallArmorHP(judgeHPMultiple);
    }

    /// <summary>
    /// 扣除僵尸头盔生命
    /// </summary>
    /// <param name="_damage"></param>
    protected override void LostCurrentHP(int _damage)
    {
        if (isHaveHelmetArmor && buckethead.currentArmorHP > 0)
        {
            // Only the part beyond the helmet's remaining HP reaches the body. Example: helmet 50,
            // damage 80: body loses 30, helmet takes all 80. Damage equal to the helmet's HP
            // leaves the body untouched.
            if (_damage > buckethead.currentArmorHP)
            {
                currentHP -= _damage - buckethead.currentArmorHP;
            }
            buckethead.TakeDamage(_damage);

            if (buckethead.currentArmorHP <= 0)
            {
                // A small body drops no bucket prop but still loses the helmet.
                if (!isSmall)
                {
                    ZombiePart bucketheadFallPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.waterFallBuckethead);
                    bucketheadFallPart.InitWaterZombiePart(buckethead.transform.position);
                }

                isHaveHelmetArmor = false;
                buckethead.gameObject.SetActive(false);
                bulletHitSfxType = BulletHitSfxType.基础打击音效;//子弹打击声
            }
        }
        else
        {
            currentHP -= _damage;
        }
    }
    #endregion
}
