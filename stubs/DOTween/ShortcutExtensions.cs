// Stands in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and ShortcutExtensions46): DO* tweens on Transform, RectTransform, Image and Text (stand-in; see README).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Transform shortcuts.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// The snapping argument is ignored here, so positions keep their fractional values, unlike
        /// DOTween, where true rounds every tweened value to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        /// <summary>
        /// Snapping is ignored here too, both for this overload and for DOLocalMoveY below, while
        /// DOTween snaps the values to integers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return LocalAxis(target, target, 1, endValue, duration);
        }

        /// <summary>Tweens one axis (0 = x, 1 = y) of t.localPosition, leaving the others as they are.</summary>
        internal static Tweener LocalAxis(object target, Transform t, int axis, float end, float duration)
        {
            float a = 0f;
            return new Tweener(target, duration, () => a = axis == 0 ? t.localPosition.x : t.localPosition.y, p =>
            {
                Vector3 v = t.localPosition;
                float x = Lerp(a, end, p);
                t.localPosition = axis == 0 ? new Vector3(x, v.y, v.z) : new Vector3(v.x, x, v.z);
            });
        }

        internal static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 a = default(Vector3);
            return new Tweener(target, duration, () => a = get(), p =>
                set(new Vector3(Lerp(a.x, end.x, p), Lerp(a.y, end.y, p), Lerp(a.z, end.z, p))));
        }

        internal static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * p;
        }
    }

    /// <summary>UI shortcuts: Image, Text and RectTransform.</summary>
    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color a = default(Color);
            return new Tweener(target, duration, () => a = target.color, p => target.color = new Color(
                ShortcutExtensions.Lerp(a.r, endValue.r, p), ShortcutExtensions.Lerp(a.g, endValue.g, p),
                ShortcutExtensions.Lerp(a.b, endValue.b, p), ShortcutExtensions.Lerp(a.a, endValue.a, p)));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float a = 0f;
            return new Tweener(target, duration, () => a = target.fillAmount,
                p => target.fillAmount = ShortcutExtensions.Lerp(a, endValue, p));
        }

        /// <summary>
        /// The snapping flag has no effect in this stub; DOTween would round the anchored position
        /// to whole numbers when it is true.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 a = default(Vector2);
            return new Tweener(target, duration, () => a = target.anchoredPosition, p => target.anchoredPosition = new Vector2(
                ShortcutExtensions.Lerp(a.x, endValue.x, p), ShortcutExtensions.Lerp(a.y, endValue.y, p)));
        }

        static Tweener Fade(Graphic target, float endValue, float duration)
        {
            float a = 0f;
            return new Tweener(target, duration, () => a = target.color.a, p =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, ShortcutExtensions.Lerp(a, endValue, p));
            });
        }
    }
}
