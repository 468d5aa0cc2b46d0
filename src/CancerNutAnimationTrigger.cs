/*
 * Sits on a child object so that animation events can reach CancerNut.DoDamage on the parent
 * plant.
 */
using UnityEngine;

// 巨蟹坚果动画触发器
public class CancerNutAnimationTrigger : MonoBehaviour
{
    private CancerNut cancerNut;

    private void Awake()
    {
        cancerNut = GetComponentInParent<CancerNut>();
    }

    private void DoDamage()
    {
        cancerNut.DoDamage();
    }
}
