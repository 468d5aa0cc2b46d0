/*
 * Sits on the animated child. The Shoot animation event calls Shoot, which forwards to the
 * ShootPlant found on a parent in Awake.
 */
using UnityEngine;

/// <summary>
/// 射击类植物动画触发器：把射击动画的事件交给父物体上的射击植物
/// （双发仙王、大熊菇、双向巨蛇、舰莲双鱼）
/// </summary>
public class ShootPlantAnimTrig : MonoBehaviour
{
    private ShootPlant shootPlant;

    private void Awake()
    {
        shootPlant = GetComponentInParent<ShootPlant>();
    }

    private void Shoot() => shootPlant.Shoot();
}
