/*
 * A basic zombie wearing a bucket helmet that absorbs damage before the body does. When the
 * bucket's HP runs out, it drops as a falling part and hides, and hits switch from the metal sound
 * to the basic one. Shrinking the body scales the bucket's HP by judgeHPMultiple.
 */
using UnityEngine;

public class BucketheadZombie : BasicZombie
{
    [Header("铁桶僵尸")]
    [Tooltip("铁桶头盔")]
    public ZombieHelmetArmor buckethead;
    public override ZombieType zombieType => ZombieType.铁桶僵尸;
    public override int HelmetArmorHP => buckethead.currentArmorHP;

    protected override void InitArmor()
    {
        buckethead.gameObject.SetActive(true);
        buckethead.InitArmor();
        isHaveHelmetArmor = true;
        bulletHitSfxType = BulletHitSfxType.铁质打击音效;
    }

    public override void TransToSmallBody()
    {
        base.TransToSmallBody();
        buckethead.SetSmallArmorHP(judgeHPMultiple);
    }

    protected override void LostCurrentHP(int _damage)
    {
        if (isHaveHelmetArmor == true && buckethead.currentArmorHP > 0)
        {
            // Only damage beyond the bucket's remaining HP reaches the body. With 30 armor HP
            // left, a hit of 50 removes 20 body HP; a hit exactly equal to the armor HP leaves the
            // body untouched.
            if (_damage > buckethead.currentArmorHP)
            {
                currentHP -= (_damage - buckethead.currentArmorHP);
            }

            buckethead.TakeDamage(_damage);
            if (buckethead.currentArmorHP <= 0)
            {
                if (!isSmall)
                {
                    ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.fallBuckethead);
                    zb.InitZombiePart(buckethead.transform.position);
                }
                isHaveHelmetArmor = false;
                buckethead.gameObject.SetActive(false);
                bulletHitSfxType = BulletHitSfxType.基础打击音效;
            }
        }
        else
        {
            currentHP -= _damage;
        }
    }
}
