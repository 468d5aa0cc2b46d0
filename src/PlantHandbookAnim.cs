/*
 * Holds the plant card animations for three tiers and shows one at a time: each Open call turns
 * off every list, then turns on the object at the given index.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlantHandbookAnim : MonoBehaviour
{
    [Tooltip("基础卡片动画列表")]public List<GameObject> whitePlantAnimList;
    [Tooltip("随机卡片动画列表")]public List<GameObject> greenPlantAnimList;
    [Tooltip("稀有卡片动画列表")]public List<GameObject> purplePlantAnimList;

    private void Start()
    {
        // All animations start off until a card is chosen.
        CloseAllAnim();
    }

    public void OpenWhiteCardAnimBy(int _animIndex)
    {
        CloseAllAnim();
        // An out-of-range index throws after everything has been turned off.
        whitePlantAnimList[_animIndex].SetActive(true);
    }

    public void OpenGreenCardAnimBy(int _animIndex)
    {
        CloseAllAnim();
        greenPlantAnimList[_animIndex].SetActive(true);
    }

    public void OpenPurpleCardAnimBy(int _animIndex)
    {
        CloseAllAnim();
        purplePlantAnimList[_animIndex].SetActive(true);
    }

    public void CloseAllAnim()
    {
        for(int i = 0;i < whitePlantAnimList.Count;++i)
        {
            whitePlantAnimList[i].SetActive(false);
        }

        for(int i = 0;i < greenPlantAnimList.Count;++i)
        {
            greenPlantAnimList[i].SetActive(false);
        }

        for(int i = 0;i < purplePlantAnimList.Count;++i)
        {
            purplePlantAnimList[i].SetActive(false);
        }
    }
}
