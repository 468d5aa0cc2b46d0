/*
 * One-use mushroom. On its first awake update it sets isFreezing and starts the freeze animation.
 * The animation event calls FreezeAllZombie, which freezes every live zombie for freezeSeconds,
 * spawns snow particles with a sound and then kills the plant.
 */
using UnityEngine;

/// <summary>
/// 处女菇：白天沉睡的蘑菇；醒着时播放冰冻动画，冻结场上所有僵尸，然后自身消失
/// </summary>
public class VirgoShroom : Plant
{
    [Header("处女菇")]
    [Tooltip("冻结时间")] public float freezeSeconds = 4f;

    private bool isFreezing = false;

    public override PlantType plantType { get => PlantType.处女菇; }
    public override bool IsMushroom => true;

    public override void InitPlant(Cell _plantCell)
    {
        base.InitPlant(_plantCell);
        // Cleared so a reused plant can freeze again.
        isFreezing = false;
    }

    // A sleeping one waits here until a coffee bean wakes it.
    protected override void EnableAwakeUpdate()
    {
        base.EnableAwakeUpdate();

        // Later frames return here, so the freeze animation is triggered only once per planting.
        if (isFreezing) return;
        isFreezing = true;
        anim.SetTrigger("FreezeTrig");
    }

    // 冻结所有僵尸（动画事件）
    public void FreezeAllZombie()
    {
        for (int i = 0; i < ZombieManager.Instance.zombieList.Count; i++)
        {
            Zombie zombie = ZombieManager.Instance.zombieList[i];
            if (zombie != null && !zombie.isDying) zombie.TranslationToFreezeState(freezeSeconds);
        }

        ParticleEft snowflake = Instantiate(GameManager.Instance.GameConf.snowflakeParticle);
        snowflake.InitParticleEft(transform.position);
        AudioManager.Instance.PlayColdSfx();

        Die();
    }
}
