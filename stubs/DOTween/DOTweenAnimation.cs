// Stands in for DOTween's DOTweenAnimation component (DG.Tweening): a tween set up in the inspector, played on demand (stand-in; see README).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A component holding an inspector-made tween; DOPlay (re)starts it. Nothing is drawn, so the tween only runs its time.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public float delay;
        public int loops = 1;
        public LoopType loopType;
        Tween tween;

        public void DOPlay()
        {
            if (tween != null && !tween.killed)
            {
                return;
            }
            tween = new Tweener(this, duration, null, null).SetDelay(delay).SetLoops(loops, loopType);
        }
    }
}
