/*
 * Disables this object's Animator in Start and re-enables it in Show, so its animation plays only
 * after Show is called.
 */
using UnityEngine;
using UnityEngine.UI;


public class FailUI : MonoBehaviour
{
    Animator anim;
    private void Awake()
    {
        anim = GetComponent<Animator>();
    }
    void Start()
    {
        // Awake always runs before Start, so anim is set by now.
        Hide();
    }
    void Hide()
    {
        anim.enabled = false;
    }
    public void Show()
    {
        anim.enabled = true;
    }

    void ShowFailSettlement()
    {
        UIManager.Instance.ShowFailSettlement();
    }
}
