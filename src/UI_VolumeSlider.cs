/*
 * Maps a slider value to the mixer parameter named by audioType.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class UI_VolumeSlider : MonoBehaviour
{
    [SerializeField]
    private AudioMixer audioMixer;
    [SerializeField]
    private float multiplier;

    public Slider slider;
    public string audioType;

    /// <summary>改变滑块的值</summary>
    public void OnAdjustSliderValue(float _value)
    {
        // The value is log10 of the slider value times multiplier. For example, 0.1 with
        // multiplier 20 gives -20, and 0 gives negative infinity.
        audioMixer.SetFloat(audioType, Mathf.Log10(_value) * multiplier);
    }
}
