/*
 * Duck-tube zombie whose cone helmet soaks up damage before the body. Hits go to the cone first
 * and only the overflow reaches currentHP. At zero the cone drops as a floating prop if the body
 * is full size, the armor flag clears and hits sound basic again.
 */
using UnityEngine;

/// <summary>
/// 路障鸭子救生圈僵尸
/// </summary>
public class DuckyTubeConeheadZombie : DuckyTubeZombie
{
    [Header("路障僵尸")]
    [Tooltip("路障头盔")]
    public ZombieHelmetArmor conehead;

    #region 继承的接口
    public override ZombieType zombieType => ZombieType.鸭子救生圈路障僵尸;

    public override int HelmetArmorHP => conehead.currentArmorHP;

    protected override void InitArmor()
    {
        conehead.gameObject.SetActive(true);
        conehead.InitArmor();

        isHaveHelmetArmor = true;

        bulletHitSfxType = BulletHitSfxType.塑料打击音效;//子弹打击声
    }
    public override void TransToSmallBody()
    {
        base.TransToSmallBody();
        // Cone HP is scaled by the same multiple as the shrunken body.
        conehead.SetSmallArmorHP(judgeHPMultiple);
    }

    /// <summary>
    /// 扣除僵尸头盔生命
    /// </summary>
    /// <param name="_damage"></param>
    protected override void LostCurrentHP(int _damage)
    {
        if (isHaveHelmetArmor && conehead.currentArmorHP > 0)
        {
            // Example: cone 20, damage 70: body loses 50. With damage exactly 20 the body loses 0,
            // so this matches a strict comparison.
            if (_damage >= conehead.currentArmorHP)
            {
                currentHP -= _damage - conehead.currentArmorHP;
            }
            conehead.TakeDamage(_damage);

            if (conehead.currentArmorHP <= 0)
            {
                // A small body drops no cone prop but still loses the helmet.
                if (!isSmall)
                {
                    ZombiePart coneheadFallPart = GameObject.Instantiate(GameManager.Instance.ZombieConf.waterFallConehead); //生成僵尸路障掉落部分
                    coneheadFallPart.InitWaterZombiePart(conehead.transform.position);
                }

                isHaveHelmetArmor = false;
                conehead.gameObject.SetActive(false);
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
