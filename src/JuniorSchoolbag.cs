/*
 * A star-light bag variant that, when broken, drops one of three pooled textbook effects in place
 * of the parent's sun. It keeps the parent's mist, fragments and sound.
 */
using UnityEngine;

/// <summary>
/// 小学生书包
/// </summary>
public class JuniorSchoolbag : StarLightBag
{
    public override ZombieObstacleType zombieObstacleType => ZombieObstacleType.小学生书包;

    /// <summary>
    /// 生成教科书
    /// </summary>
    protected override void CreateFallReward()
    {
        // The integer Random.Range excludes its upper bound, so kindNum is 0, 1 or 2, picking
        // Chinese, math or English with equal odds.
        int kindNum = Random.Range(0, 3);

        TextbookEft textbook = null;

        if (kindNum == 0)
        {
            textbook = PoolManager.Instance.
                            GetObj(GameManager.Instance.GameConf.ChineseTextbookEft).GetComponent<TextbookEft>();
        }
        else if (kindNum == 1)
        {
            textbook = PoolManager.Instance.
                            GetObj(GameManager.Instance.GameConf.MathTextbookEft).GetComponent<TextbookEft>();
        }
        else
        {
            textbook = PoolManager.Instance.
                            GetObj(GameManager.Instance.GameConf.EnglishTextbookEft).GetComponent<TextbookEft>();
        }

        // kindNum is passed on so the textbook knows which of the three kinds it is, and it starts
        // at the bag's position.
        textbook.InitTextbook(transform.position, kindNum);
    }

}
