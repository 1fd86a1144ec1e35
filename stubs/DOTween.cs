// Stand-in for the DOTween library, DG.Tweening (not DOTween itself): the shortcut tweens that the
// game calls on Transform, RectTransform, Image, Graphic and CanvasGroup, with OnComplete and
// OnUpdate. Tweens really move their values: every frame, after Update, each live tween advances by
// Time.deltaTime (so Time.timeScale 0 holds them). The start value is read on a tween's first
// frame; the change is linear; a tween whose target has been destroyed stops without completing.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> live = new List<Tween>();

        static Tween() { Host.AfterUpdate += StepAll; }

        internal readonly UnityEngine.Object target;
        readonly float duration;
        float elapsed;
        bool started;
        internal Action start;
        internal Action<float> apply;
        internal TweenCallback onUpdate, onComplete;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            live.Add(this);
        }

        /// <summary>Advances every live tween by the frame's scaled time.</summary>
        static void StepAll()
        {
            foreach (Tween t in live.ToArray())
            {
                if (!live.Contains(t)) continue;
                if (!t.target) { live.Remove(t); continue; }
                if (!t.started) { t.started = true; t.start(); }
                t.elapsed += Time.deltaTime;
                // The progress is used as it stands, with no easing. Real DOTween eases with
                // OutQuad by default. Halfway through the duration this gives half the change
                // here, but three quarters of it there.
                float p = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
                t.apply(p);
                if (p >= 1f) live.Remove(t);
                t.onUpdate?.Invoke();
                if (p >= 1f) t.onComplete?.Invoke();
            }
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration) { start = () => from = get(), apply = p => set(from + (end - from) * p) };
        }

        static Tweener To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration) { start = () => from = get(), apply = p => set(from + (end - from) * p) };
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, Vector3.one * endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.position.x,
                x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        /// <summary>With snapping the value is rounded to whole units.</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition.x,
                x => target.localPosition = new Vector3(snapping ? Mathf.Round(x) : x, target.localPosition.y, target.localPosition.z),
                endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return To(target, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
        }

        /// <summary>
        /// Turns localEulerAngles by a random amount up to strength on each axis, less and less as the
        /// shake runs, and back to the start at the end; vibrato and randomness do not shape it here.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration)
            {
                start = () => from = target.localEulerAngles,
                apply = p =>
                {
                    float s = strength * (1f - p);
                    target.localEulerAngles = from + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s));
                }
            };
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = Color.white;
            return new Tweener(target, duration)
            {
                start = () => from = target.color,
                apply = p => target.color = new Color(from.r + (endValue.r - from.r) * p, from.g + (endValue.g - from.g) * p,
                    from.b + (endValue.b - from.b) * p, from.a + (endValue.a - from.a) * p)
            };
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return To(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }
    }
}
