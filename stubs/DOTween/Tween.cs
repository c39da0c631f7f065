// Tween library replacement: tweens, their settings, the eases and the hidden updater that runs them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>The eases the callers name; a tween without SetEase runs Linear.</summary>
    public enum Ease { Linear, InBack, OutBack, InOutBack }

    /// <summary>Restart runs every loop from the start value; Incremental adds the change again each loop.</summary>
    public enum LoopType { Restart, Incremental }

    /// <summary>Fast turns the short way to the end angles; FastBeyond360 goes straight from the start angles to the end ones (whole turns kept).</summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public delegate void TweenCallback();

    /// <summary>
    /// A running animation of one target's value. It waits its delay, then reads its start value,
    /// then runs its duration under its ease, loop after loop. It is advanced by the updater each
    /// frame and is killed without callbacks once its target is destroyed.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay;
        internal int loops = 1;                   // -1: endless
        internal LoopType loopType;
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete, onStepComplete;
        internal Action begin;                    // reads the start value
        internal Action<float> apply;             // sets the value at k: eased share of a loop, plus the loops done when Incremental
        internal Func<float, Vector3> pathPoint;  // path tweens only
        internal bool killed, paused, started;
        float waited, position;                   // delay waited; time into the current loop
        int done;                                 // loops completed
        const float Slack = 1e-4f;                // frame sums that fall short of a time by rounding still reach it

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        /// <summary>Stops the tween; with complete it first jumps to its end value and raises OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            if (!complete || target == null) return;
            Start();
            if (loops > 0) done = loops - 1;
            Set(1);
            done++;
            position = 0;
            onComplete?.Invoke();
        }

        /// <summary>Share of the time run, 0..1: of all loops (endless: of the current one), or of the current loop.</summary>
        public float ElapsedPercentage(bool includeLoops = true)
        {
            if (loops > 0 && done >= loops) return 1;
            float inLoop = duration > 0 ? Math.Min(1f, position / duration) : (started ? 1 : 0);
            if (!includeLoops || loops < 0) return inLoop;
            return (done + inLoop) / loops;
        }

        /// <summary>The loop count set (-1 for endless).</summary>
        public int Loops() { return loops; }

        /// <summary>On a path tween, the point at that share (0..1) of the path's length.</summary>
        public Vector3 PathGetPoint(float pathPercentage)
        {
            return pathPoint != null ? pathPoint(pathPercentage) : Vector3.zero;
        }

        internal void Advance(float dt)
        {
            if (target == null) { killed = true; return; }
            if (paused) return;
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay - Slack) return;
                dt = Math.Max(0, waited - delay);
            }
            Start();
            position += dt;
            while (!killed && !paused)
            {
                if (position < duration - Slack) { Set(Eval(position / duration)); return; }
                position = Math.Max(0, position - duration);
                Set(1);
                done++;
                onStepComplete?.Invoke();
                if (killed) return;
                if (loops > 0 && done >= loops)
                {
                    killed = true;
                    onComplete?.Invoke();
                    return;
                }
                if (duration <= 0) return; // an endless zero-length tween runs one loop a frame
            }
        }

        /// <summary>Back to the start value of the first loop, paused.</summary>
        internal void Rewind()
        {
            if (started) { done = 0; Set(0); }
            done = 0;
            waited = position = 0;
            paused = true;
        }

        internal void Restart()
        {
            Rewind();
            paused = false;
            if (killed) { killed = false; DOTween.Add(this); }
        }

        internal void Pause() { paused = true; }

        void Start()
        {
            if (started) return;
            started = true;
            begin?.Invoke();
        }

        void Set(float t)
        {
            apply?.Invoke(t + (loopType == LoopType.Incremental ? done : 0));
        }

        float Eval(float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                default: return t;
            }
        }
    }

    /// <summary>A tween that animates one value of its target (what the shortcuts return).</summary>
    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration) { }
    }

    /// <summary>Chained settings; each returns the tween it was called on.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>Loop count, -1 for endless.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        /// <summary>Raised once when the last loop ends.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>Raised at the end of each loop.</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
    }

    /// <summary>The tween registry.</summary>
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenUpdater updater;

        /// <summary>Kills every tween without callbacks; safe inside a tween callback.</summary>
        public static void KillAll()
        {
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
        }

        /// <summary>Registers a tween, creating the updater first if there is none (or the scene lost it, which drops the old tweens).</summary>
        internal static T Add<T>(T tween) where T : Tween
        {
            if (updater == null)
            {
                KillAll();
                updater = new GameObject("[Tween updater]").AddComponent<TweenUpdater>();
            }
            if (!tweens.Contains(tween)) tweens.Add(tween);
            return tween;
        }

        /// <summary>The live tweens of a target, newest first.</summary>
        internal static List<Tween> Of(UnityEngine.Object target)
        {
            List<Tween> found = tweens.FindAll(t => !t.killed && ReferenceEquals(t.target, target));
            found.Reverse();
            return found;
        }

        internal static void Tick(float dt)
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.killed) t.Advance(dt);
            tweens.RemoveAll(t => t.killed);
        }
    }

    /// <summary>The hidden behaviour that advances all tweens by Time.deltaTime each frame.</summary>
    internal sealed class TweenUpdater : MonoBehaviour
    {
        void Update() { DOTween.Tick(Time.deltaTime); }
    }
}
