using UnityEngine;

/// <summary>
/// 僵尸战帽护甲 -- 路障僵尸 橄榄球僵尸
/// </summary>
public class ZombieHelmetArmor : ZombieArmor
{
    
}
