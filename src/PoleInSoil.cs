/*
 * A pole obstacle that knocks back and damages an eligible zombie entering its trigger, then
 * removes itself.
 */
using UnityEngine;
/// <summary>
/// 撑杆
/// </summary>
public class PoleInSoil : ZombieObstacle
{
    public override ZombieObstacleType zombieObstacleType => ZombieObstacleType.撑杆;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Zombie>() != null)
        {
            // Only zombies in the pole's own row qualify, and never pole vaulters or heavy
            // zombies.
            Zombie targetZombie = collision.GetComponent<Zombie>();

            //同一行 && 不是撑杆跳僵尸 && 不是重型僵尸
            if (targetZombie.currentCell.point.y == bornCell.point.y
                && targetZombie.zombieType != ZombieType.撑杆跳僵尸 && !targetZombie.IsHeavy)
            {
                RicochetZombie(targetZombie);
            }
        }
    }

    /// <summary>
    /// 弹射僵尸
    /// </summary>
    public void RicochetZombie(Zombie _targetZombie)
    {
        _targetZombie.JumpDistance(-3.5f);
        _targetZombie.TakeDamage(20);

        AudioManager.Instance.PlayClipSfx();

        // Die takes the pole out of the obstacle list and returns it to the pool, so each placed
        // pole bounces one zombie.
        Die();
    }
}
