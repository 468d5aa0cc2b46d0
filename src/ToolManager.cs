/*
 * Maps zombie equipment and obstacle enum values to their prefabs, and keeps shared lists of
 * shields and obstacles. GetNearestShieldByLineMinDistance searches the shield list for the
 * closest uncharmed shield in a lane. CreateAShieldArmorFromZombieToPlant takes a shield from the
 * pool, turns it charmed and tweens it from one point to another.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ToolManager : MonoBehaviour
{
    #region 单例
    public static ToolManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
    #endregion

    /// <summary>
    /// Only shields in this list can be found by GetNearestShieldByLineMinDistance.
    /// </summary>
    public List<ZombieShieldArmor> zombieShieldArmorList = new List<ZombieShieldArmor>();
    public List<ZombieObstacle> zombieObstacleList = new List<ZombieObstacle>();

    /// <summary>
    /// （僵尸装随时间脱落专用）根据装备类型返回该装备对应的游戏预设对象
    /// </summary>
    /// <param name="_zombieToolType"></param>
    /// <returns></returns>
    public GameObject GetZombieToolObjByType(ZombieToolType _zombieToolType)
    {
        // Equipment prefabs come from ZombieConf; any unlisted value returns null, so callers must
        // handle a null prefab.
        switch (_zombieToolType)
        {
            case ZombieToolType.路障:
                return GameManager.Instance.ZombieConf.conehead;
            case ZombieToolType.铁桶:
                return GameManager.Instance.ZombieConf.buckethead;
            case ZombieToolType.寻星报纸:
                return GameManager.Instance.ZombieConf.newspaper;
            case ZombieToolType.铁栅门:
                return GameManager.Instance.ZombieConf.screenDoor;
            case ZombieToolType.橄榄球头盔:
                return GameManager.Instance.ZombieConf.footballhead;
            case ZombieToolType.舞王帽子:
                return GameManager.Instance.ZombieConf.dancinghead;
            case ZombieToolType.小学生课本:
                return GameManager.Instance.ZombieConf.juniorTextbook;
            case ZombieToolType.蓝橄球头盔:
                return GameManager.Instance.ZombieConf.blueFootballhead;
        }
        return null;
    }

    /// <summary>
    /// （魔术师技能专用）根据<行数>和<一个zombie的transform.position>找到离该zombie最近的那个护甲类装备
    /// </summary>
    /// <param name="_lineNum"></param>
    /// <param name="_position"></param>
    /// <returns></returns>
    public ZombieShieldArmor GetNearestShieldByLineMinDistance(int _lineNum, Vector3 _position)
    {
        // Returns null when no uncharmed shield sits in the lane. Because the comparison is a
        // strict <, a tie keeps the earlier list entry. Starting minDistance at 1000000 means a
        // shield farther than that on X is never chosen.
        ZombieShieldArmor targetShield = null;
        float minDistance = 1000000f;
        for (int i = 0; i < zombieShieldArmorList.Count; i++)
        {
            // The filter and minDistance both use the X distance, so the nearest shield in the lane wins.
            if (!zombieShieldArmorList[i].isBeCharmByZombie && zombieShieldArmorList[i].currentCell.point.y == _lineNum && Mathf.Abs(_position.x - zombieShieldArmorList[i].transform.position.x) < minDistance)
            {
                minDistance = Mathf.Abs(_position.x - zombieShieldArmorList[i].transform.position.x);
                targetShield = zombieShieldArmorList[i];
            }
        }
        return targetShield;
    }

    /// <summary>
    /// （魔术师技能专用）给某个zombie制造力一个护甲类装备
    /// </summary>
    /// <param name="_shieldObj"></param>
    /// <param name="_bornPos"></param>
    /// <param name="_targetPos"></param>
    /// <param name="_moveTime"></param>
    public ZombieShieldArmor CreateAShieldArmorFromZombieToPlant(GameObject _shieldObj, Vector2 _bornPos, Vector2 _targetPos, float _moveTime)
    {
        // TurnToCharm runs before positioning, and the shield returned is still moving, since
        // DOMove finishes _moveTime seconds later.
        ZombieShieldArmor zombieShieldArmor = PoolManager.Instance.GetObj(_shieldObj).GetComponent<ZombieShieldArmor>();//在僵尸位置上生成一个新的被魅惑的护甲
        zombieShieldArmor.TurnToCharm();
        // Assigning a Vector2 to position sets Z to 0.
        zombieShieldArmor.transform.position = _bornPos;
        zombieShieldArmor.transform.DOMove(_targetPos, _moveTime);
        return zombieShieldArmor;
    }

    /// <summary>
    /// 获取僵尸障碍装备预设对象通过枚举
    /// </summary>
    /// <param name="_zombieObstacleType"></param>
    /// <returns></returns>
    public GameObject GetZombieObstacleObjByType(ZombieObstacleType _zombieObstacleType)
    {
        // Obstacle prefabs come from GameConf rather than ZombieConf; unlisted values return null.
        switch (_zombieObstacleType)
        {
            case ZombieObstacleType.撑杆:
                return GameManager.Instance.GameConf.poleInSoil;
            case ZombieObstacleType.寻星背包:
                return GameManager.Instance.GameConf.starLightBag;
            case ZombieObstacleType.小学生书包:
                return GameManager.Instance.GameConf.juniorSchoolbag;
            case ZombieObstacleType.搁浅海豚:
                return GameManager.Instance.GameConf.strandedDolphin;
        }
        return null;
    }
}
