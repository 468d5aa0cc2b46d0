/*
 * Passes the animation event from a child object to the coffee bean found on a parent.
 */
using UnityEngine;

// 北冕咖啡动画触发器
public class CoronaBorealisCoffeeBeanAnimTrig : MonoBehaviour
{
    private CoronaBorealisCoffeeBean coffeeBean;

    private void Awake()
    {
        coffeeBean = GetComponentInParent<CoronaBorealisCoffeeBean>();
    }

    private void AwakePlant() => coffeeBean.AwakePlant();
}
