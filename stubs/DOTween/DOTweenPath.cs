// Tween library replacement: the path component, which moves its transform along straight lines through waypoints.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// On Awake builds and starts a linear path tween over its transform: from the transform's
    /// world position at Awake through each waypoint in turn, at an even speed along the path.
    /// Fields, as an inspector sets them:
    /// <list type="bullet">
    /// <item><c>wps</c>: the waypoints, in world space.</item>
    /// <item><c>duration</c>: seconds for one run of the path.</item>
    /// <item><c>loops</c>: runs of the path, -1 for endless.</item>
    /// <item><c>loopType</c>: Restart jumps back to the first point each loop; Incremental carries on from the end.</item>
    /// </list>
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;

        Tween tween;
        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> lengths = new List<float>(); // path length up to each point

        void Awake()
        {
            points.Clear();
            lengths.Clear();
            points.Add(transform.position);
            points.AddRange(wps);
            float total = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (i > 0) total += Vector3.Distance(points[i - 1], points[i]);
                lengths.Add(total);
            }

            Transform target = transform;
            Vector3 step = points[points.Count - 1] - points[0];
            Tweener tw = new Tweener(target, duration);
            tw.apply = k =>
            {
                float n = Mathf.Floor(k);
                target.position = PathPoint(k - n) + step * n;
            };
            tw.pathPoint = PathPoint;
            tween = DOTween.Add(tw.SetLoops(loops, loopType));
        }

        /// <summary>The path tween made on Awake.</summary>
        public Tween GetTween() { return tween; }

        Vector3 PathPoint(float share)
        {
            float total = lengths[lengths.Count - 1];
            if (points.Count == 1 || total <= 0) return points[0];
            float at = Mathf.Clamp01(share) * total;
            for (int i = 1; i < points.Count; i++)
            {
                if (at <= lengths[i])
                {
                    float seg = lengths[i] - lengths[i - 1];
                    return seg > 0 ? Vector3.Lerp(points[i - 1], points[i], (at - lengths[i - 1]) / seg) : points[i];
                }
            }
            return points[points.Count - 1];
        }
    }
}
