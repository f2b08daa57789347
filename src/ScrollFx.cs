using DG.Tweening;
using UnityEngine;

/// <summary>
/// A looping scroll of its RectTransform (the VIP popup's background); _tween is the running loop.
/// </summary>
public class ScrollFx : MonoBehaviour
{
    public float distance = 100f;

    public float duration = 2f;

    public Tween _tween;

    private void OnEnable()
    {
        RectTransform rect = GetComponent<RectTransform>();
        _tween = rect.DOAnchorPos(rect.anchoredPosition + new Vector2(0f, distance), duration).SetLoops(-1, LoopType.Restart).SetUpdate(true);
    }

    private void OnDisable()
    {
        _tween.Kill();
    }
}
