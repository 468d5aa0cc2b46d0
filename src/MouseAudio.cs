/*
 * Plays AudioManager's light click sound whenever the pointer enters this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseAudio : MonoBehaviour,IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        AudioManager.Instance.PlayLightClickSfx();
    }
}
