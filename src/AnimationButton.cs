using DG.Tweening;
using UnityEngine;

/// <summary>
/// Draws the eye to a button with a slow scale pulse while enabled; disabling it stops the pulse
/// and puts the button back to its own scale.
/// </summary>
public class AnimationButton : MonoBehaviour
{
    public float scalePulse = 1.1f;
    public float duration = 0.5f;

    Vector3 baseScale;
    Tweener tween;

    private void OnEnable()
    {
        baseScale = transform.localScale;
        tween = transform.DOScale(baseScale * scalePulse, duration).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
    }

    private void OnDisable()
    {
        if (tween != null)
        {
            tween.Kill();
            tween = null;
        }
        transform.localScale = baseScale;
    }
}
