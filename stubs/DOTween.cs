// Stand-in for the DOTween add-on (DG.Tweening), written for this project: tweens that move their value over time in the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        InQuad,
        InOutSine,
        OutBack,
    }

    public enum PathType
    {
        Linear,
        CatmullRom,
    }

    public enum PathMode
    {
        Full3D,
    }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed;
        internal bool started;
        internal Action begin;
        internal Action<float> apply;

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InQuad: return p * p;
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * p) - 1) / 2);
                case Ease.OutBack:
                    const float c1 = 1.70158f, c3 = c1 + 1;
                    return 1 + c3 * (float)Math.Pow(p - 1, 3) + c1 * (float)Math.Pow(p - 1, 2);
                default: return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        /// <summary>
        /// The complete argument is ignored here: tweens are dropped and no OnComplete runs.
        /// DOTween.KillAll(true), by contrast, completes them first and fires their callbacks.
        /// </summary>
        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray()) if (!t.killed) { t.killed = true; n++; }
            tweens.Clear();
            return n;
        }

        internal static int Kill(UnityEngine.Object target)
        {
            int n = 0;
            foreach (var t in tweens)
                if (!t.killed && ReferenceEquals(t.target, target)) { t.killed = true; n++; }
            tweens.RemoveAll(t => t.killed);
            return n;
        }

        /// <summary>Moves every tween on by dt seconds; a tween whose target is destroyed is killed.</summary>
        public static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null) { t.killed = true; continue; }
                if (!t.started)
                {
                    t.started = true;
                    t.begin?.Invoke();
                }
                t.elapsed += dt;
                float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.apply(Tween.Evaluate(t.ease, p));
                if (p >= 1)
                {
                    t.killed = true;
                    if (t.onComplete != null) PlayerLoop.Guard(() => t.onComplete());
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Snapping is ignored in this and the other move shortcuts; in DOTween, true rounds the
        /// tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default;
            return DOTween.Add(target, duration, () => from = target.position, p => target.position = Vector3.LerpUnclamped(from, endValue, p));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(target, duration, () => from = target.position.x, p =>
            {
                var v = target.position;
                target.position = new Vector3(from + (endValue - from) * p, v.y, v.z);
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(target, duration, () => from = target.position.y, p =>
            {
                var v = target.position;
                target.position = new Vector3(v.x, from + (endValue - from) * p, v.z);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(target, duration, () => from = target.localPosition.x, p =>
            {
                var v = target.localPosition;
                target.localPosition = new Vector3(from + (endValue - from) * p, v.y, v.z);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(target, duration, () => from = target.localPosition.y, p =>
            {
                var v = target.localPosition;
                target.localPosition = new Vector3(v.x, from + (endValue - from) * p, v.z);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.Add(target, duration, () => from = target.localScale, p => target.localScale = Vector3.LerpUnclamped(from, endValue, p));
        }

        /// <summary>Moves from where the target is through the waypoints.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // Resolution is ignored here; in DOTween it sets how finely a curved path is sampled.
            var points = new List<Vector3>();
            return DOTween.Add(target, duration, () =>
            {
                points.Add(target.position);
                points.AddRange(path);
            }, p => target.position = PathPoint(points, pathType, p));
        }

        private static Vector3 PathPoint(List<Vector3> pts, PathType type, float p)
        {
            if (pts.Count == 1) return pts[0];
            if (type == PathType.Linear)
            {
                float total = 0;
                for (int i = 1; i < pts.Count; i++) total += Vector3.Distance(pts[i - 1], pts[i]);
                if (total <= 0) return pts[pts.Count - 1];
                float d = p * total;
                for (int i = 1; i < pts.Count; i++)
                {
                    float seg = Vector3.Distance(pts[i - 1], pts[i]);
                    if (d <= seg && seg > 0) return Vector3.LerpUnclamped(pts[i - 1], pts[i], d / seg);
                    d -= seg;
                }
                return pts[pts.Count - 1];
            }
            int segments = pts.Count - 1;
            float f = Math.Clamp(p, 0, 1) * segments;
            int k = Math.Min((int)f, segments - 1);
            float t = f - k;
            Vector3 p0 = pts[Math.Max(k - 1, 0)], p1 = pts[k], p2 = pts[k + 1], p3 = pts[Math.Min(k + 2, pts.Count - 1)];
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * ((2 * p1) + (-1 * p0 + p2) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2 + (-1 * p0 + 3 * p1 - 3 * p2 + p3) * t3);
        }

        /// <summary>Jiggles around where the target is and comes back there at the end.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // Vibrato and randomness are ignored, and each update jumps to a fresh random x and y
            // offset. In DOTween, vibrato sets how many shakes happen and randomness how far their
            // direction varies.
            Vector3 from = default;
            var t = DOTween.Add(target, duration, () => from = target.position, p =>
            {
                if (p >= 1) { target.position = from; return; }
                float s = strength * (fadeOut ? 1 - p : 1);
                target.position = from + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s));
            });
            t.ease = Ease.OutQuad;
            return t;
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color from = default;
            return DOTween.Add(target, duration, () => from = target.color, p => target.color = Color.Lerp(from, endValue, p));
        }

        /// <summary>
        /// Complete is ignored, so DOKill(true) drops the tweens without moving them to their end
        /// or calling OnComplete, unlike DOTween.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target);
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = default;
            return DOTween.Add(target, duration, () => from = target.color, p => target.color = Color.Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(target, duration, () => from = target.color.a, p =>
            {
                var c = target.color;
                target.color = new Color(c.r, c.g, c.b, from + (endValue - from) * p);
            });
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// An empty subclass here; DOTween's TweenerCore also holds the tween's start and end values
    /// and its getter and setter.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
    }
}
