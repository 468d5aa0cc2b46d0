/*
 * Shows the wave banners. Start turns the Animator off, so nothing plays until ShowBigWave turns
 * it on and restarts the named state at time zero with its sound. ShowLastWave only sets an
 * animator bool and plays its own sound.
 */
using UnityEngine;

public class BigWaveUI : MonoBehaviour
{
    /// <summary>
    /// 大波僵尸动画名字
    /// </summary>
    private string aBigWaveZombieAnimName = "一大波僵尸即将来袭";
    /// <summary>
    /// 动画组件
    /// </summary>
    private Animator anim;


    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.enabled = false;
    }


    /// <summary>开启动画</summary>
    public void ShowBigWave()
    {
        anim.enabled = true;
        anim.Play(aBigWaveZombieAnimName, 0, 0.0f);
        AudioManager.Instance.PlayBigWaveZombieSfx();
    }

    /// <summary>展示最后一波</summary>
    public void ShowLastWave()
    {
        anim.SetBool("IsSpawnLastWave",true);
        AudioManager.Instance.PlayLastWaveZombieSfx();
    }
}
