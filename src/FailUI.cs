using UnityEngine;
using UnityEngine.UI;


public class FailUI : MonoBehaviour
{
    Animator anim;
    private void Awake()
    {
        this.anim = base.GetComponent<Animator>();
    }
    void Start()
    {
        this.Hide();
    }
    void Hide()
    {
        // Disabling the Animator holds the failure animation until Show enables it again.
        this.anim.enabled = false;
    }
    public void Show()
    {
        this.anim.enabled = true;
    }

    void ShowFailSettlement()
    {
        UIManager.Instance.ShowFailSettlement();
    }
}
