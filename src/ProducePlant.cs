/*
 * Timing base for producer plants. While the game isn't over, ProduceStarLightUpdate counts
 * produceTimer down. At zero it restarts the timer and fires the ProduceTrig animation trigger.
 * ProduceStarLight is an empty hook for subclasses.
 */
using UnityEngine;

public class ProducePlant : Plant
{
    [Header("生产类植物")]
    [Tooltip("生产时间间隔")] public float produceDuration = 24f;
    [Tooltip("最小生成时间")] public float minProduceDuration = 23.5f;
    [Tooltip("最大生成时间")] public float maxPproduceDuration = 25f;

    protected float produceTimer = 0f;

    protected virtual void ProduceStarLightUpdate()
    {
        if (!LVManager.Instance.isGameEnd)
        {
            // 冷却计时
            produceTimer -= Time.deltaTime;
            if (produceTimer <= 0)
            {
                // 重置计时器
                produceTimer = produceDuration;
                produceDuration = Random.Range(minProduceDuration, maxPproduceDuration); // 随机一个时间

                // 播放动画
                anim.SetTrigger("ProduceTrig");
            }
        }
    }

    public virtual void ProduceStarLight()
    {

    }
}
