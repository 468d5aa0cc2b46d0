/*
 * Fades a sprite between a stored base alpha and transparency over one second using DOTween,
 * tracking whether it is cleared.
 */
using UnityEngine;
using DG.Tweening;

public class Mist : MonoBehaviour {
    public SpriteRenderer sr;
    private float becomeTime = 1f;
    private float defaultAlpha = 1f;
    public bool isIlluminated = false;

    void Awake () {
        sr = GetComponent<SpriteRenderer>();
    }

    public void SetAlpha(float _alpha) {
        // RestoreOpacity fades back to this value.
        defaultAlpha = _alpha;
        sr.color = new Color(1, 1, 1, _alpha);
    }

    public void BecomeTransparent() {
        // Stops any running fade so two tweens don't fight over the color.
        sr.DOKill();
        sr.DOColor(new Color(1, 1, 1, 0), becomeTime);
        isIlluminated = true;
    }

    public void RestoreOpacity() {
        sr.DOKill();
        sr.DOColor(new Color(1, 1, 1, defaultAlpha), becomeTime);
        isIlluminated = false;
    }
}
