// Replacement for DOTween's DOTweenPath component (DG.Tweening): moves its object along the
// waypoints set in the scene over its duration, then invokes onComplete.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        /// <summary>The waypoints, local positions, after the point where the path starts.</summary>
        public Vector3[] wps = new Vector3[0];
        public float duration = 1;
        public UnityEvent onComplete = new UnityEvent();

        Vector3 origin;
        bool begun, playing, complete;
        float elapsed;

        /// <summary>Plays from where the object stands at its first play, or on from where it stopped; a completed path waits for DORewind.</summary>
        public void DOPlay()
        {
            if (complete) return;
            if (!begun) origin = transform.localPosition;
            begun = playing = true;
        }

        /// <summary>Puts the object back where the path started and stops it.</summary>
        public void DORewind()
        {
            if (begun) transform.localPosition = origin;
            begun = playing = complete = false;
            elapsed = 0;
        }

        void Update()
        {
            if (!playing) return;
            elapsed += Time.deltaTime;
            bool end = elapsed >= duration - 1e-4f;
            transform.localPosition = PointAt(end ? 1 : elapsed / duration);
            if (end)
            {
                playing = false;
                complete = true;
                onComplete.Invoke();
            }
        }

        /// <summary>The point at that fraction of the path's length, from the origin through each waypoint.</summary>
        Vector3 PointAt(float k)
        {
            if (k >= 1) return wps.Length > 0 ? wps[wps.Length - 1] : origin;
            float total = 0;
            var from = origin;
            foreach (var p in wps) { total += Length(p - from); from = p; }
            float left = total * k;
            from = origin;
            foreach (var p in wps)
            {
                float part = Length(p - from);
                if (left <= part && part > 0) return from + (p - from) * (left / part);
                left -= part;
                from = p;
            }
            return from;
        }

        static float Length(Vector3 v) => (float)System.Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
    }
}
