using UnityEngine;

/// <summary>
/// 魔法天蝎：被僵尸吃掉时魅惑吃掉它的僵尸，并从魔法阵里逐个放出粉色子弹
/// </summary>
public class MagicScorpio : Plant
{
    [Header("魔法天蝎")]
    [Tooltip("死亡时放出的粉色子弹数")] public int pinkBulletNum = 3;

    public override PlantType plantType { get => PlantType.魔法天蝎; }

    // 死亡反应：只在被吃、被炸、被压扁时发生，被铲走时没有
    protected override void TheSecondLanguageOfDeath()
    {
        // The zombie eating it stands at it in its row: just ahead, or a little behind.
        Zombie eater = ZombieManager.Instance.GetZombieByAttackRange(currentCell.point.y, transform.position, shortDetectDis, shorterDetectDis);
        if (eater != null) eater.TranslationToCharmState();

        BulletManager.Instance.CreatePinkBulletOneByOne(pinkBulletNum, transform.position);
    }
}
