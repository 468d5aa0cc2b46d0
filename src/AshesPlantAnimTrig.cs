/*
 * Forwards the explosion animation event from a child animator to the AshesPlant found on a
 * parent.
 */
using UnityEngine;

/// <summary>
/// 灰烬植物动画触发器：把爆炸动画的事件交给父物体上的灰烬植物（双子樱桃、天炉辣椒）
/// </summary>
public class AshesPlantAnimTrig : MonoBehaviour
{
    private AshesPlant ashesPlant;

    private void Awake()
    {
        ashesPlant = GetComponentInParent<AshesPlant>();
    }

    // 爆炸
    private void Boom() => ashesPlant.Boom();
}
