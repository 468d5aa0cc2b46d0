/*
 * Holds the handbook animations for four categories and keeps at most one of them active: every
 * Open call first turns off all four lists, then turns on the object at the given index.
 */
using System.Collections.Generic;
using UnityEngine;

public class OtherHandbookAnim : MonoBehaviour
{
    [Tooltip("星光动画")]public List<GameObject> starLightAnimList;
    [Tooltip("道具动画")]public List<GameObject> propAnimList;
    [Tooltip("障碍物动画")]public List<GameObject> obstacleAnimList;
    [Tooltip("异常状态动画")]public List<GameObject> abnormalStateAnimList;

    private void Start()
    {
        CloseAllAnim();
    }

    public void OpenStarLightAnimBy(int _animIndex)
    {
        CloseAllAnim();
        // An index outside starLightAnimList throws, after all animations have already been turned
        // off.
        starLightAnimList[_animIndex].SetActive(true);
    }

    public void OpenPropAnimBy(int _animIndex)
    {
        CloseAllAnim();
        propAnimList[_animIndex].SetActive(true);
    }

    public void OpenObstacleAnimBy(int _animIndex)
    {
        CloseAllAnim();
        obstacleAnimList[_animIndex].SetActive(true);
    }

    public void OpenAbnormalStateAnimBy(int _animIndex)
    {
        CloseAllAnim();
        abnormalStateAnimList[_animIndex].SetActive(true);
    }

    /// <summary>
    /// Public so the handbook page can clear animations when it returns home.
    /// </summary>
    public void CloseAllAnim()
    {
        for(int i = 0;i < starLightAnimList.Count;++i)
        {
            starLightAnimList[i].SetActive(false);
        }

        for(int i = 0;i < propAnimList.Count;++i)
        {
            propAnimList[i].SetActive(false);
        }

        for(int i = 0;i < obstacleAnimList.Count;++i)
        {
            obstacleAnimList[i].SetActive(false);
        }

        for(int i = 0;i < abnormalStateAnimList.Count;++i)
        {
            abnormalStateAnimList[i].SetActive(false);
        }
    }
}
