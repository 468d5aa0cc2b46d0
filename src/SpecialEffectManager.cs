/*
 * Scene-wide singleton holding a shared public list of PerishMark objects for other scripts.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialEffectManager : MonoBehaviour
{
    #region 单例
    public static SpecialEffectManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
    #endregion

    public List<PerishMark> perishMarkList = new List<PerishMark>();
}
