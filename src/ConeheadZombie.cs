/*
 * A basic zombie wearing a cone helmet that soaks up damage first and makes plastic hit sounds.
 * Shrinking scales the cone's HP by judgeHPMultiple, and a broken cone drops as a part and hides.
 */
using UnityEngine;

public class ConeheadZombie : BasicZombie
{
    [Header("路障僵尸")]
    [Tooltip("路障头盔")]
    public ZombieHelmetArmor conehead;
    public override ZombieType zombieType => ZombieType.路障僵尸;
    public override int HelmetArmorHP => conehead.currentArmorHP;

    protected override void InitArmor()
    {
        conehead.gameObject.SetActive(true);
        conehead.InitArmor();
        isHaveHelmetArmor = true;
        bulletHitSfxType = BulletHitSfxType.塑料打击音效;
    }

    public override void TransToSmallBody()
    {
        base.TransToSmallBody();
        conehead.SetSmallArmorHP(judgeHPMultiple);
    }

    protected override void LostCurrentHP(int _damage)
    {
        if (isHaveHelmetArmor == true && conehead.currentArmorHP > 0)
        {
            // Damage beyond the cone's remaining HP goes to the body. With 20 armor HP left, a hit
            // of 35 removes 15 body HP; an equal hit subtracts zero.
            if (_damage >= conehead.currentArmorHP)
            {
                currentHP -= (_damage - conehead.currentArmorHP);
            }
            conehead.TakeDamage(_damage);
            if (conehead.currentArmorHP <= 0)
            {
                if (!isSmall)
                {
                    ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.fallConehead);
                    zb.InitZombiePart(conehead.transform.position);
                }
                // From now on, hits skip the armor branch and go straight to currentHP.
                isHaveHelmetArmor = false;
                conehead.gameObject.SetActive(false);
                bulletHitSfxType = BulletHitSfxType.基础打击音效;
            }
        }
        else
        {
            currentHP -= _damage;
        }
    }
}
