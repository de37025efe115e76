// Replacement for DOTween (DG.Tweening), written from this app's calls: the shortcut tweens on
// transforms, rect transforms and images, with OnComplete, SetEase and DOKill. A runner component,
// on an object of its own kept across scene loads, advances every tween by Time.deltaTime each frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's Ease has many more members; this stub has only these three.
    /// </summary>
    public enum Ease { OutQuad, InOutCubic, InExpo }

    public class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () => target.position.x, x => { var p = target.position; p.x = x; target.position = p; }, endValue);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            To(target, duration, () => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => target.localScale, v => target.localScale = v, endValue);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>
        /// Unlike DOTween, which tweens from the current anchoredPosition, this stub reads its
        /// start from localPosition while writing anchoredPosition, so the start differs wherever
        /// the two values differ.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            To(target, duration, () => target.localPosition,
                v => target.anchoredPosition = snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v,
                new Vector3(endValue.x, endValue.y));

        /// <summary>Drops the tweens on target without their callbacks.</summary>
        public static void DOKill(this Transform target) => TweenRunner.Kill(target);

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            To(target, duration, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue);

        /// <summary>A tween from the value get reads at its first step to endValue; at its end set gets endValue itself.</summary>
        static Tweener To(Object target, float duration, Func<float> get, Action<float> set, float endValue) =>
            TweenRunner.Add(target, duration, () =>
            {
                float from = get();
                return k => set(k >= 1 ? endValue : from + (endValue - from) * k);
            });

        static Tweener To(Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue) =>
            TweenRunner.Add(target, duration, () =>
            {
                var from = get();
                return k => set(k >= 1 ? endValue : from + (endValue - from) * k);
            });
    }

    /// <summary>Advances the tweens; each reads its start value on its first step.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static Tweener Add(Object target, float duration, Func<Action<float>> begin)
        {
            if (!runner)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            var t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        internal static void Kill(Object target) => tweens.RemoveAll(t => t.target == target);

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                if (!t.target)
                {
                    // A tween whose target is gone is dropped without its callback.
                    tweens.Remove(t);
                    continue;
                }
                t.apply ??= t.begin();
                t.elapsed += Time.deltaTime;
                bool end = t.elapsed >= t.duration - 1e-4f;
                t.apply(end ? 1 : Eval(t.ease, t.elapsed / t.duration));
                if (end)
                {
                    tweens.Remove(t);
                    Engine.Guard(() => t.onComplete?.Invoke());
                }
            }
        }

        static float Eval(Ease ease, float k)
        {
            switch (ease)
            {
                case Ease.InOutCubic: return k < 0.5f ? 4 * k * k * k : 1 - (float)Math.Pow(2 - 2 * k, 3) / 2;
                case Ease.InExpo: return k <= 0 ? 0 : (float)Math.Pow(2, 10 * k - 10);
                default: return 1 - (1 - k) * (1 - k);
            }
        }
    }
}
