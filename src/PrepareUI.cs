/*
 * Turns on the ready-start animation and its sound when Show is called, and stores a callback that
 * OnShowComplete invokes if one was given.
 */
using UnityEngine;

public class PrepareUI : MonoBehaviour
{
    private Animator anim;
    private System.Action onComplete;

    private void Start()
    {
        anim = GetComponent<Animator>();
        anim.enabled = false;
    }

    public void Show(System.Action _onComplete)
    {
        onComplete = _onComplete;
        anim.enabled = true;
        AudioManager.Instance.PlayGoodReadyStartSfx();
    }

    private void OnShowComplete()
    {
        onComplete?.Invoke();
    }
}
