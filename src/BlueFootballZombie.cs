/*
 * A blue variant of FootballZombie. It uses its own falling hand and helmet parts and throws a
 * BlueFootballBullet in place of the base projectile.
 */
using UnityEngine;
/// <summary>
/// 蓝色橄球僵尸
/// </summary>
public class BlueFootballZombie : FootballZombie
{
    public override ZombieType zombieType => ZombieType.蓝橄球僵尸;
    protected override void CreateFallHand()
    {
        if (!isSmall)
        {
            ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.blueFootballZombieHand);
            zb.InitZombiePart(frontForearm.transform.position);
        }
        frontHandWhenEat.SetActive(false);
        frontForearm.SetActive(false);
        frontHand.SetActive(false);
        AudioManager.Instance.PlayZombieLostPartSfx();
    }
    protected override void CreateFallFootballHead()
    {
        if (!isSmall)
        {
            ZombiePart zb = Instantiate(GameManager.Instance.ZombieConf.fallBlueFootballhead);
            zb.InitZombiePart(footballHead.transform.position);
        }
        // Clearing isHaveHelmetArmor and switching the hit sound to the basic one marks the helmet
        // as gone.
        isHaveHelmetArmor = false;
        footballHead.gameObject.SetActive(false);
        bulletHitSfxType = BulletHitSfxType.基础打击音效;
    }

    protected override void ThrowFootball()
    {
        BlueFootballBullet footballBullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.blueFootballBullet).GetComponent<BlueFootballBullet>();
        // The ball flies left at footballBulletSpeedValue, tagged with the zombie's row and its
        // shadow height. The held football is hidden once it has been thrown.
        footballBullet.InitBlueFootballBullet(footballBulletAttackValue, football.transform.position, new Vector2(-footballBulletSpeedValue, 0), currentCell.point.y, zombieShadow.transform.position.y);
        football.SetActive(false);
    }
}
