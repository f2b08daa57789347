// Stands in for LeanTween (global namespace): LeanTween, LTDescr and LeanTweenType, running on the DOTween stand-in's per-frame tweens (stand-in; see README).
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Easing curves; the value is stored, the stand-in moves linearly.</summary>
public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInBack, easeOutBack, easeInOutSine, easeOutQuart }

/// <summary>One running LeanTween tween and its fluent settings.</summary>
public class LTDescr
{
    internal readonly Tween tween;
    internal LeanTweenType easeType = LeanTweenType.linear;

    internal LTDescr(Tween tween)
    {
        this.tween = tween;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        tween.onComplete = onComplete == null ? null : new TweenCallback(onComplete);
        return this;
    }

    /// <summary>True: the tween runs on unscaled time (it goes on while the game is paused).</summary>
    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        tween.unscaled = useEstimatedTime;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        this.easeType = easeType;
        return this;
    }
}

/// <summary>Static entry points; each tween targets the GameObject it was given and ends if it is destroyed.</summary>
public static class LeanTween
{
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Describe(ShortcutExtensions.To(gameObject, () => t.localScale, v => t.localScale = v, to, time));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Describe(ShortcutExtensions.To(gameObject, () => t.position, v => t.position = v, to, time));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Describe(ShortcutExtensions.To(gameObject, () => t.localPosition, v => t.localPosition = v, to, time));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Describe(ShortcutExtensions.LocalAxis(gameObject, t, 0, to, time));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Describe(ShortcutExtensions.LocalAxis(gameObject, t, 1, to, time));
    }

    /// <summary>Tweens the colour of the Text on the RectTransform's GameObject.</summary>
    public static LTDescr textColor(RectTransform rectTransform, Color to, float time)
    {
        Text text = rectTransform.gameObject.GetComponent<Text>();
        Color a = default(Color);
        return Describe(new Tweener(rectTransform.gameObject, time, () => a = text != null ? text.color : to, p =>
        {
            if (text != null)
            {
                text.color = new Color(ShortcutExtensions.Lerp(a.r, to.r, p), ShortcutExtensions.Lerp(a.g, to.g, p),
                    ShortcutExtensions.Lerp(a.b, to.b, p), ShortcutExtensions.Lerp(a.a, to.a, p));
            }
        }));
    }

    /// <summary>True while a LeanTween tween runs on the GameObject.</summary>
    public static bool isTweening(GameObject gameObject)
    {
        return Tween.AnyRunningOn(gameObject);
    }

    static LTDescr Describe(Tween tween)
    {
        tween.ease = Ease.Linear;
        return new LTDescr(tween);
    }
}
