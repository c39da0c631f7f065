// Tween library replacement: the shortcut methods on Transform and SpriteRenderer that start tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut starts a tween of one value of its target toward an end value over a duration
    /// (in seconds); the start value is read when the tween starts, after its delay.
    /// </summary>
    public static class ShortcutExtensions
    {
        // ---- Transform: position ----
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.position, v => t.position = v, endValue);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return Single(t, duration, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, endValue);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return Single(t, duration, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Single(t, duration, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Single(t, duration, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, endValue);
        }

        /// <summary>Moves to endValue in numJumps arcs (at least one) jumpPower high above the straight line.</summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = Math.Max(1, numJumps);
            Vector3 from = Vector3.zero, change = Vector3.zero;
            // This stub returns one Tweener that lifts the position by jumpPower times the
            // absolute sine of the progress, whereas DOTween's DOJump returns a Sequence built
            // from separate eased up and down moves.
            Tweener tw = new Tweener(t, duration);
            tw.begin = () => { from = t.position; change = endValue - from; };
            tw.apply = k => t.position = from + change * k + Vector3.up * (jumpPower * Math.Abs((float)Math.Sin(Math.PI * jumps * k)));
            return DOTween.Add(tw);
        }

        // ---- Transform: scale (local) ----
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.localScale, v => t.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return Single(t, duration, () => t.localScale.x, x => { Vector3 s = t.localScale; s.x = x; t.localScale = s; }, endValue);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return Single(t, duration, () => t.localScale.y, y => { Vector3 s = t.localScale; s.y = y; t.localScale = s; }, endValue);
        }

        // ---- Transform: rotation (euler angles in degrees) ----
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Vector(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, endValue, mode == RotateMode.Fast);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Vector(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, mode == RotateMode.Fast);
        }

        /// <summary>Swings the z angle around its start value, vibrato times, strength degrees at first and dying out; ends where it began.</summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength, int vibrato)
        {
            Vector3 from = Vector3.zero;
            Tweener tw = new Tweener(t, duration);
            tw.begin = () => from = t.localEulerAngles;
            // Only the z angle moves in this stub, along a fading sine with no randomness, while
            // DOTween's shake picks random directions for each swing.
            tw.apply = k =>
            {
                float f = k - (float)Math.Floor(k);
                float z = strength * (1 - f) * (float)Math.Sin(2 * Math.PI * vibrato * f);
                t.localEulerAngles = from + new Vector3(0, 0, z);
            };
            return DOTween.Add(tw);
        }

        // ---- Transform: tweens of this target ----
        /// <summary>Kills this transform's tweens without callbacks.</summary>
        public static void DOKill(this Transform t)
        {
            // DOTween's DOKill returns how many tweens it killed, but this stub returns nothing.
            foreach (Tween tw in DOTween.Of(t)) tw.Kill();
        }

        /// <summary>Puts this transform's started tweens back to their start values and pauses them.</summary>
        public static void DORewind(this Transform t)
        {
            foreach (Tween tw in DOTween.Of(t)) tw.Rewind();
        }

        // ---- SpriteRenderer ----
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            Color from = endValue;
            Tweener tw = new Tweener(r, duration);
            tw.begin = () => from = r.color;
            tw.apply = k => r.color = new Color(
                from.r + (endValue.r - from.r) * k, from.g + (endValue.g - from.g) * k,
                from.b + (endValue.b - from.b) * k, from.a + (endValue.a - from.a) * k);
            return DOTween.Add(tw);
        }

        /// <summary>Tweens the colour's alpha only.</summary>
        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            return Single(r, duration, () => r.color.a, a => { Color c = r.color; c.a = a; r.color = c; }, endValue);
        }

        // ---- builders ----
        static Tweener Single(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
        {
            float from = 0, change = 0;
            Tweener tw = new Tweener(target, duration);
            tw.begin = () => { from = get(); change = end - from; };
            tw.apply = k => set(from + change * k);
            return DOTween.Add(tw);
        }

        // shortestAngles: take each angle's change the short way round (RotateMode.Fast).
        static Tweener Vector(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, bool shortestAngles = false)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            Tweener tw = new Tweener(target, duration);
            tw.begin = () =>
            {
                from = get();
                change = end - from;
                if (shortestAngles) change = new Vector3(Short(change.x), Short(change.y), Short(change.z));
            };
            tw.apply = k => set(from + change * k);
            return DOTween.Add(tw);
        }

        static float Short(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f) degrees -= 360f;
            else if (degrees < -180f) degrees += 360f;
            return degrees;
        }
    }
}
