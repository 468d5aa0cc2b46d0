/*
 * Lamp plant. When IlluminateMist is called from outside, every mist in MistManager whose centre
 * lies strictly closer than lightRadius becomes transparent.
 */
using UnityEngine;

/// <summary>
/// 天坛路灯：照亮周围的迷雾
/// </summary>
public class HeavenSeatTemplePlantern : Plant
{
    public override PlantType plantType => PlantType.天坛路灯;

    [Header("天坛路灯")]
    [Tooltip("照亮半径")]
    public float lightRadius = 2.5f;

    // 驱散附近的迷雾
    public void IlluminateMist()
    {
        for (int i = 0; i < MistManager.Instance.mistList.Count; i++)
        {
            if (Vector2.Distance(transform.position, MistManager.Instance.mistList[i].transform.position) < lightRadius)
            {
                MistManager.Instance.mistList[i].BecomeTransparent();
            }
        }
    }
}
