/*
 * Acts as the held shovel. Each frame it finds the plant at its position, highlights that plant
 * when it lies within 1.1 units, and removes it on a left click. isFinishRemove tells ShovelUI
 * that a removal happened.
 */
using UnityEngine;

public class Shovel : MonoBehaviour
{
    public Plant targetPlant = null;

    public bool isFinishRemove = false;

    // Update is called once per frame
    void Update()
    {
        Plant plant = PlantManager.Instance.GetPlantByChoosePoint(transform.position);
        // The distance check ignores a matched plant whose centre is 1.1 units or more away.
        if(plant!=null&& Vector2.Distance(plant.transform.position, transform.position) < 1.1f)
        {
            // Moving straight from one plant to another restores the first before brightening the
            // second, so only one plant stays highlighted.
            if (targetPlant != null && targetPlant != plant)
            {
                targetPlant.RestoreBrightColor();
            }
            targetPlant = plant;
            targetPlant.SetupBrightColor(0.25f);
            if (Input.GetMouseButtonDown(0))
            {
                // 如果有植物
                if (targetPlant != null)
                {
                    targetPlant.RemoveByShovel();
                    isFinishRemove = true; // 铲除标志改变
                    AudioManager.Instance.PlayGrowPlantSfx(); // 播放种植植物的音效
                }
            }
        } 
        else if (targetPlant != null)
        {
            // The cursor left the plant, so its highlight goes too.
            targetPlant.RestoreBrightColor();
            targetPlant = null;
        }
    }

    /// <summary>
    /// 取消铲除植物
    /// </summary>
    public void CancellRemovePlant()
    {
        // 如果有选择目标
        if (targetPlant != null)
            targetPlant.RestoreBrightColor();
    }
}
