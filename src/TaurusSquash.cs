/*
 * Squash attack plant that acts in three steps. While awake and idle, it looks for a zombie in its
 * row within its short detection ranges and starts the attack animation. The animation event calls
 * JumpToZombie, which tweens it to the target's x. When the tween ends, Squish hits the target and
 * the other detectable zombies in its cell, and the plant dies.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 金牛窝瓜：同行的僵尸走近时疑问一声，跳到它身上把它和同一格的僵尸压扁，然后自身消失
/// </summary>
public class TaurusSquash : AttackPlant
{
    [Header("金牛窝瓜")]
    [Tooltip("跳跃时间")] public float jumpTime = 0.3f;

    private bool isAttacking = false;
    private Zombie targetZombie;

    public override PlantType plantType { get => PlantType.金牛窝瓜; }

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);
        isAttacking = false;
        targetZombie = null;
    }

    protected override void EnableAwakeUpdate()
    {
        base.EnableAwakeUpdate();

        // isAttacking keeps a new target from replacing the one the jump is aimed at.
        if (isAttacking || !ZombieManager.Instance.IsHaveZombie()) return;

        // 同行的前后近处有僵尸
        targetZombie = ZombieManager.Instance.GetZombieByAttackRange(currentCell.point.y, transform.position, shortDetectDis, shorterDetectDis);
        if (targetZombie == null) return;

        isAttacking = true;
        anim.SetTrigger("AttackTrig");
        AudioManager.Instance.PlaySquashDoubtSfx();
    }

    // 跳到目标僵尸身上（动画事件）
    public void JumpToZombie()
    {
        // It lands where its target stands when the jump starts.
        transform.DOMove(new Vector3(targetZombie.DetectPos.x, transform.position.y), jumpTime).OnComplete(Squish);
    }

    // 压扁落点格子里的僵尸
    private void Squish()
    {
        // The cell is read on landing, so a target that moved during the jump decides which cell
        // is crushed.
        Cell landCell = targetZombie.currentCell;
        for (int i = 0; i < ZombieManager.Instance.zombieList.Count; i++)
        {
            Zombie zombie = ZombieManager.Instance.zombieList[i];
            // The target is hit even if it has left its cell; other zombies count only when they
            // share that cell and are live and detectable.
            if (zombie != null && !zombie.isDying && zombie.CanBeDetect() && (zombie == targetZombie || zombie.currentCell == landCell))
                zombie.TakeMassiveDamage(attackValue);
        }

        Utils.CameraShake();
        AudioManager.Instance.PlaySquashSquishSfx();
        Die();
    }

    protected override void ResetState()
    {
        base.ResetState();
        // A squash eaten before landing must not land from the pool.
        transform.DOKill();
        isAttacking = false;
        targetZombie = null;
    }
}
