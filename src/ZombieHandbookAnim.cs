/*
 * Keeps at most one zombie animation active: OpenZombieAnimBy turns all off, then turns on the one
 * at the given index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombieHandbookAnim : MonoBehaviour
{
    [Tooltip("僵尸动画列表")]public List<GameObject> zombieAnimList;

    // Start is called before the first frame update
    void Start()
    {
        CloseAllAnim();
    }
    public void OpenZombieAnimBy(int _animIndex)
    {
        CloseAllAnim();
        zombieAnimList[_animIndex].SetActive(true);
    }

    public void CloseAllAnim()
    {
        for(int i = 0;i < zombieAnimList.Count;i++)
        {
            zombieAnimList[i].SetActive(false);
        }
    }
}
