// Stands in for DOTween's DOVirtual (DG.Tweening): DelayedCall (stand-in; see README).
namespace DG.Tweening
{
    public static class DOVirtual
    {
        /// <summary>Calls callback after delay seconds (unscaled time unless ignoreTimeScale is false).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener t = new Tweener(null, delay, null, null);
            t.unscaled = ignoreTimeScale;
            t.onComplete = callback;
            return t;
        }
    }
}
