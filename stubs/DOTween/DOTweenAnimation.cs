// Tween library replacement: the animation component, a rotation tween of its transform set up as an inspector would.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// On Start makes a linear tween of its transform's local rotation to <c>endValue</c> (euler
    /// degrees, turned straight there so whole turns count) over <c>duration</c> seconds, repeated
    /// <c>loops</c> times (-1 endless) by <c>loopType</c>; it plays at once when <c>autoPlay</c>.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValue;
        public float duration = 1;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public bool autoPlay = true;

        Tween tween;

        void Start()
        {
            if (tween != null) return;
            Create();
            if (!autoPlay) tween.Pause();
        }

        /// <summary>Plays the animation again from its start rotation.</summary>
        public void DORestart()
        {
            if (tween == null) Create();
            else tween.Restart();
        }

        /// <summary>Stops the animation where it is.</summary>
        public void DOPause()
        {
            if (tween != null) tween.Pause();
        }

        void Create()
        {
            tween = transform.DOLocalRotate(endValue, duration, RotateMode.FastBeyond360).SetLoops(loops, loopType);
        }
    }
}
