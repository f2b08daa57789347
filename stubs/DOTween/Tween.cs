// Stands in for DOTween (DG.Tweening): Tween, Tweener, TweenCallback, Ease and LoopType; tweens advance on the engine stand-in's player loop (stand-in; see README).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Easing curves; the value is stored, the stand-in moves linearly.</summary>
    public enum Ease { Unset, Linear, InBack, OutBack, OutQuad, InOutQuart }

    public enum LoopType { Restart, Yoyo }

    /// <summary>A running tween: setter, duration, delay, loops, time mode and callbacks, advanced once a frame.</summary>
    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static int lastFrame;

        internal readonly object target;
        internal float duration, delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled, killed;
        internal TweenCallback onComplete, onUpdate;
        readonly Action startup;
        readonly Action<float> setter;
        float waited, elapsed;
        int loopsDone;
        bool started;

        /// <summary>Starts a tween on target (killed when target is destroyed); startup reads the start value, setter applies progress 0..1.</summary>
        internal Tween(object target, float duration, Action startup, Action<float> setter)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.setter = setter;
            DropAfterReset();
            running.Add(this);
            Engine.Frame -= Tick;
            Engine.Frame += Tick;
        }

        internal static bool AnyRunningOn(object target)
        {
            return running.Exists(t => !t.killed && ReferenceEquals(t.target, target) && !TargetGone(t.target));
        }

        static bool TargetGone(object target)
        {
            return target is UnityEngine.Object o && o == null;
        }

        /// <summary>The frame count going back means Engine.Reset made a fresh world: the old world's tweens end.</summary>
        static void DropAfterReset()
        {
            if (Time.frameCount < lastFrame)
            {
                running.ForEach(t => t.killed = true);
                running.Clear();
            }
            lastFrame = Time.frameCount;
        }

        static void Tick()
        {
            DropAfterReset();
            foreach (Tween t in running.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                try
                {
                    t.Advance();
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogError("DOTween: a tween callback threw: " + e);
                }
            }
            running.RemoveAll(t => t.killed);
        }

        void Advance()
        {
            if (TargetGone(target))
            {
                killed = true;
                return;
            }
            float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay)
                {
                    return;
                }
                dt = waited - delay;
            }
            Start();
            elapsed += dt;
            while (duration > 0f && elapsed >= duration && (loops < 0 || loopsDone + 1 < loops))
            {
                elapsed -= duration;
                loopsDone++;
            }
            if (duration <= 0f || elapsed >= duration)
            {
                Finish();
                return;
            }
            Apply(elapsed / duration);
            onUpdate?.Invoke();
        }

        void Start()
        {
            if (!started)
            {
                started = true;
                startup?.Invoke();
            }
        }

        void Apply(float p)
        {
            setter?.Invoke(loopType == LoopType.Yoyo && loopsDone % 2 == 1 ? 1f - p : p);
        }

        void Finish()
        {
            Apply(1f);
            onUpdate?.Invoke();
            killed = true;
            onComplete?.Invoke();
        }

        /// <summary>Stops the tween; with complete, it jumps to its end and fires OnComplete first.</summary>
        internal void Stop(bool complete)
        {
            if (killed)
            {
                return;
            }
            if (complete)
            {
                Start();
                Finish();
            }
            killed = true;
        }
    }

    /// <summary>A tween of one value.</summary>
    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action startup, Action<float> setter)
            : base(target, duration, startup, setter)
        {
        }
    }
}
