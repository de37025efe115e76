// Replacement for DOTween (DG.Tweening), written from this app's calls: the shortcut tweens on
// transforms, rect transforms and images, with OnComplete and SetEase. A runner component, on an
// object of its own kept across scene loads, advances every tween by Time.deltaTime each frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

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
            TweenRunner.Add(target, duration, () =>
            {
                float from = target.position.x;
                return k => { var p = target.position; p.x = Lerp(from, endValue, k); target.position = p; };
            });

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            TweenRunner.Add(target, duration, () =>
            {
                float from = target.position.y;
                return k => { var p = target.position; p.y = Lerp(from, endValue, k); target.position = p; };
            });

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            TweenRunner.Add(target, duration, () =>
            {
                var from = target.localPosition;
                return k => target.localPosition = Lerp(from, endValue, k);
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            TweenRunner.Add(target, duration, () =>
            {
                var from = target.localScale;
                return k => target.localScale = Lerp(from, endValue, k);
            });

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            TweenRunner.Add(target, duration, () =>
            {
                var from = target.localPosition;
                return k =>
                {
                    var v = Lerp(from, new Vector3(endValue.x, endValue.y), k);
                    target.anchoredPosition = snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v;
                };
            });

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            TweenRunner.Add(target, duration, () =>
            {
                float from = target.color.a;
                return k => { var c = target.color; c.a = Lerp(from, endValue, k); target.color = c; };
            });

        /// <summary>At k = 1 the end value itself, so a finished tween lands on it exactly.</summary>
        static float Lerp(float a, float b, float k) => k >= 1 ? b : a + (b - a) * k;

        static Vector3 Lerp(Vector3 a, Vector3 b, float k) => k >= 1 ? b : a + (b - a) * k;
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

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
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
