/*
 * A breakable bag obstacle that puffs white mist when placed. On death it shows fragments and
 * mist, spawns a reward and plays a breaking sound, and subclasses change only the reward.
 */
using UnityEngine;
/// <summary>
/// 寻星背包
/// </summary>
public class StarLightBag : ZombieObstacle
{
    public override ZombieObstacleType zombieObstacleType => ZombieObstacleType.寻星背包;

    public override void InitZombieObstacle(Cell _bornCell)
    {
        base.InitZombieObstacle(_bornCell);

        ParticleEft eft =  Instantiate(GameManager.Instance.GameConf.whiteMistEft);
        // The mist appears half a unit below the bag's position.
        eft.InitParticleEft(transform.position - new Vector3(0, 0.5f));
    }

    protected override void DieEffect()
    {
        //背包特效
        ParticleEft backPackEft = Instantiate(GameManager.Instance.GameConf.starLightBagFragment);
        backPackEft.InitParticleEft(transform.position);

        ParticleEft eft = Instantiate(GameManager.Instance.GameConf.whiteMistEft);
        eft.InitParticleEft(transform.position - new Vector3(0, 0.5f));


        //生成掉落
        CreateFallReward();

        //音效
        AudioManager.Instance.PlayStarLightBagSplinteringSfx();
    }

    /// <summary>
    /// 生成掉落
    /// </summary>
    protected virtual void CreateFallReward()
    {
        // The default reward is a pooled big star-light Sun, initialised and launched from where
        // the bag broke.
        Sun sun =  PoolManager.Instance.GetObj(GameManager.Instance.GameConf.bigStarLight).GetComponent<Sun>();
        sun.InitSun();
        sun.JumpFrom(transform.position);
    }
}
