/*
 * Clears stray bullets and spawns special bullets. Each frame Update counts down clearBulletTimer.
 * When the timer runs out, it is reset and every Bullet under this transform that lies outside the
 * rectangle set by the four max distances is destroyed, unless it carries a ThrowBullet.
 * GetBulletObjByType maps a BulletType to a prefab in GameManager's BulletConf. Two coroutine
 * helpers spawn bullets after a delay: a burst of pink star bullets from a pink magic circle, and
 * a kelp bullet aimed at the leftmost water zombie. Instance is set in Awake, so callers must run
 * after it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

//子弹管理器
public class BulletManager : MonoBehaviour
{
    [HideInInspector]
    public List<FireStarBullet> fireStarBulletList= new List<FireStarBullet>();

    /// <summary>
    /// The four bounds are world coordinates and the checks are strict, so a bullet lying exactly
    /// on a bound counts as outside and is cleared.
    /// </summary>
    [Header("子弹清除相关")]
    [Tooltip("子弹最左距离")]
    public float maxLeftDis;
    [Tooltip("子弹最右距离")]
    public float maxRightDis;
    [Tooltip("子弹最上距离")]
    public float maxUpDis;
    [Tooltip("子弹最下距离")]
    public float maxDownDis;
    /// <summary>
    /// Seconds between sweeps. A sweep runs once the timer reaches zero, so a starting timer of
    /// zero sweeps on the first frame.
    /// </summary>
    [Tooltip("定时清除子弹时间")]
    public float clearBulletTime;
    [Tooltip("定时清除子弹计时器")]
    public float clearBulletTimer;

    #region 单例模式
    public static BulletManager Instance { get; private set; }

    private void Awake()
    {
        //单例模式赋值
        Instance = this;
    }
    #endregion

    private void Update()
    {
        // The timer is reset rather than carried over, so any overshoot below zero is dropped and
        // sweeps are at least clearBulletTime apart.
        clearBulletTimer -= Time.deltaTime;
        if (clearBulletTimer <= 0)
        {
            clearBulletTimer = clearBulletTime;
            // Only bullets parented somewhere under this manager are found, at any depth; inactive
            // objects are skipped by the default GetComponentsInChildren call.
            var bulletAllList = GetComponentsInChildren<Bullet>();
            for (int i = 0; i < bulletAllList.Length; i++)
            {
                // Example: with maxLeftDis -10 and maxRightDis 10, a bullet at x 10 fails the
                // strict check and is cleared, while one at x 9.9 stays if its y is also inside.
                if (bulletAllList[i].transform.position.x < maxRightDis &&
                    bulletAllList[i].transform.position.x > maxLeftDis &&
                    bulletAllList[i].transform.position.y < maxUpDis &&
                    bulletAllList[i].transform.position.y > maxDownDis)
                {
                    continue;
                }
                else
                {
                    // Bullets with a ThrowBullet component are never cleared by this sweep,
                    // however far away they are; all other bullets leave through SelfDestroy.
                    if (bulletAllList[i].GetComponent<ThrowBullet>() == null)
                    {
                        bulletAllList[i].SelfDestroy();
                    }
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// 通过类型获取子弹游戏物体（暂时把子弹类型和卡片类型分开创建子弹）
    /// </summary>
    public GameObject GetBulletObjByType(BulletType _bulletType)
    {
        // Each case returns one prefab from BulletConf. Any type without a case yields null, so
        // callers must check the result before handing it to the pool.
        switch (_bulletType)
        {
            case BulletType.星星子弹:
                return GameManager.Instance.BulletConf.starBullet;
            case BulletType.金箭子弹:
                return GameManager.Instance.BulletConf.arrowBullet;
            case BulletType.粉色星星子弹:
                return GameManager.Instance.BulletConf.pinkStarBullet;
            case BulletType.寒冰星星子弹:
                return GameManager.Instance.BulletConf.snowStarBullet;
            case BulletType.火焰星星子弹:
                return GameManager.Instance.BulletConf.fireStarBullet;
            case BulletType.雷电星星子弹:
                return GameManager.Instance.BulletConf.raidenStarBullet;
            case BulletType.火箭子弹:
                return GameManager.Instance.BulletConf.fireArrowBullet;
            case BulletType.星焰子弹:
                return GameManager.Instance.BulletConf.starFlameBullet;
            case BulletType.孢子子弹:
                return GameManager.Instance.BulletConf.sporeBullet;
            case BulletType.毒孢子子弹:
                return GameManager.Instance.BulletConf.poisonedSporeBullet;
            case BulletType.气泡子弹:
                return GameManager.Instance.BulletConf.bubbleBullet;
            case BulletType.毒气泡子弹:
                return GameManager.Instance.BulletConf.poisonedBubbleBullet;
            case BulletType.白灵尖刺子弹:
                return GameManager.Instance.BulletConf.whiteSpikeBullet;
            case BulletType.鳄梨冲刺子弹:
                return GameManager.Instance.BulletConf.avocadoSprintBullet;
            case BulletType.月灵子弹:
                return GameManager.Instance.BulletConf.moonElfBullet;
            case BulletType.羊角子弹:
                return GameManager.Instance.BulletConf.ramHornBullet;
            case BulletType.莲蓬子弹:
                return GameManager.Instance.BulletConf.lotusSeedpodBullet;
            case BulletType.蟹钳子弹:
                return GameManager.Instance.BulletConf.crabClawBullet;
            case BulletType.鱼雷子弹:
                return GameManager.Instance.BulletConf.torpedoBullet;
            case BulletType.大型鱼雷子弹:
                return GameManager.Instance.BulletConf.bigTorpedoBullet;
            case BulletType.猎犬水草子弹:
                return GameManager.Instance.BulletConf.canesVenaticiKelpBullet;
            case BulletType.治愈回力标子弹:
                return GameManager.Instance.BulletConf.healBoomerangeBullet;
            case BulletType.橄榄球子弹:
                return GameManager.Instance.BulletConf.footballBullet;
            case BulletType.蓝橄球子弹:
                return GameManager.Instance.BulletConf.blueFootballBullet;
            case BulletType.触电子弹:
                return GameManager.Instance.BulletConf.electricShockBullet;

            default:
                return null;
        }
    }

    #region 魔法天蝎
    /// <summary>
    /// 逐个创建粉色子弹
    /// </summary>
    public void CreatePinkBulletOneByOne(int _bulletNum, Vector3 _createPos)
    {
        // The circle is taken from the pool and placed at the spawn point first. Its reference
        // goes to the coroutine so the circle can be dismissed once all bullets are out.
        var pinkMagicCircle = PoolManager.Instance.GetObj(GameManager.Instance.GameConf.pinkMagicCircle).GetComponent<PinkMagicCircle>();
        pinkMagicCircle.InitPinkMagicCircle(_createPos);
        StartCoroutine(DelayCreatePinkBullet(_bulletNum, 0.3f, _createPos, pinkMagicCircle));
    }

    /// <summary>
    /// Waits _seconds before each bullet, so the first bullet appears after one delay and the
    /// circle disappears right after the last. Example: 4 bullets at 0.3 s appear at 0.3, 0.6, 0.9
    /// and 1.2 s. With a count of zero or less, no bullet is made and the circle is dismissed at
    /// once.
    /// </summary>
    private IEnumerator DelayCreatePinkBullet(int _bulletNum, float _seconds, Vector3 _createPos, PinkMagicCircle _pc)
    {
        int curBulletNum = 0;
        while (curBulletNum < _bulletNum)
        {
            yield return new WaitForSeconds(_seconds);
            PinkStarBullet pinkStarBullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.pinkStarBullet).GetComponent<PinkStarBullet>();
            // Every pink bullet starts at the same point, moving right at its default speed, with
            // the fixed value 20 passed to InitTraceBullet.
            pinkStarBullet.InitTraceBullet(20, _createPos, pinkStarBullet.defaultSpeed, Vector3.right);
            curBulletNum++;
        }
        // Unity's overloaded comparison treats a destroyed object as null, so this also covers the
        // circle having been destroyed during the waits.
        if (_pc != null)
        {
            _pc.Disappear();
        }
    }
    #endregion

    /// <summary>
    /// 创建猎犬水草子弹
    /// </summary>
    public void CreateKelpBullet(Vector3 _pos)
    {
        StartCoroutine(DelayCreateKelpBullet(_pos));
    }

    /// <summary>
    /// The target is chosen 0.1 seconds after the request. If no water zombie exists at that
    /// moment, no bullet is made.
    /// </summary>
    private IEnumerator DelayCreateKelpBullet(Vector3 _pos)
    {
        yield return new WaitForSeconds(0.1f);
        var mostLeftZombie = ZombieManager.Instance.GetMostLeftWaterZombie();
        if (mostLeftZombie != null)
        {
            var cb = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.canesVenaticiKelpBullet).GetComponent<CanesVenaticiKelpBullet>();
            // The bullet receives the spawn position, the fixed value 7 and the chosen zombie.
            cb.InitCanesVenaticiKelpBullet(_pos, 7, mostLeftZombie);
        }
    }
}
