/*
 * A bowling nut that, on its first strike, hides its claw and fires a pooled crab claw bullet from
 * the claw's position. ResetState shows the claw again for the next use from the pool.
 */
using UnityEngine;

public class CancerNutBowling : NutBowling
{
    public override PlantType plantType { get => PlantType.巨蟹坚果保龄球;}
    [Header("巨蟹坚果保龄球")]
    public Transform crabClawTrans;
    

    protected override void EventWhenFirstStrike()
    {
        // 隐藏蟹钳
        crabClawTrans.gameObject.SetActive(false);

        // 生成大钳子
        CrabClawBullet crabClawBullet = PoolManager.Instance.GetObj(GameManager.Instance.BulletConf.crabClawBullet).GetComponent<CrabClawBullet>();
        // The bullet travels right from the claw's position and is given the nut's row index,
        // currentCell.point.y.
        crabClawBullet.InitCrabClawBullet(20, crabClawTrans.position, 5.0f, Vector3.right, true, currentCell.point.y);
    }

    // 重置状态
    protected override void ResetState()
    {
        base.ResetState();

        // 恢复蟹钳
        crabClawTrans.gameObject.SetActive(true);
    }
}
