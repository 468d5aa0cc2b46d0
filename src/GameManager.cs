/*
 * Loads six configuration assets by name from a Resources folder in the first instance's Awake,
 * and keeps them on a singleton that survives scene loads. Later copies destroy themselves without
 * loading anything.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public GameConf GameConf { get; private set; }
    public PlantConf PlantConf { get; private set; }
    public ZombieConf ZombieConf { get; private set; }
    public BulletConf BulletConf { get; private set; }
    public CardConf CardConf { get; private set; }

    /// <summary>
    /// 奖励表
    /// </summary>
    public RewardConf RewardConf { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Resources.Load returns null when no asset of that type has the given name, so
            // renaming an asset leaves its property null.
            GameConf = Resources.Load<GameConf>("游戏配置");

            PlantConf = Resources.Load<PlantConf>("植物配置");

            ZombieConf = Resources.Load<ZombieConf>("僵尸配置");

            BulletConf = Resources.Load<BulletConf>("子弹配置");

            CardConf= Resources.Load<CardConf>("卡片配置");

            RewardConf = Resources.Load<RewardConf>("战利品配置");
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

}
