// Stand-in for the DOTween library (DG.Tweening): the float tweens the scripts use (fade, move on y,
// slider value) with delay, ease and a completion callback, advanced on the engine stand-in's scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutSine }

    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<float> get;
        internal Action<float> set;
        internal float start, end, duration, delay, elapsed;
        internal bool started;
        internal Ease ease;
        internal TweenCallback onComplete;

        public Tween SetEase(Ease value)
        {
            ease = value;
            return this;
        }

        public Tween SetDelay(float value)
        {
            delay = value;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween To(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration)
        {
            Tween t = new Tween { target = target, get = get, set = set, end = end, duration = duration };
            tweens.Add(t);
            return t;
        }

        /// <summary>Advances every tween; the start value is read when its delay has passed.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                {
                    continue;
                }
                t.elapsed += deltaTime;
                if (t.elapsed < t.delay)
                {
                    continue;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.start = t.get();
                }
                float p = t.duration <= 0 ? 1 : Math.Min(1f, (t.elapsed - t.delay) / t.duration);
                float eased = t.ease == Ease.OutSine ? (float)Math.Sin(p * Math.PI / 2) : p;
                t.set(t.start + (t.end - t.start) * eased);
                if (p >= 1)
                {
                    tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tween DOValue(this Slider target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.value, v => target.value = v, endValue, duration);
        }

        public static int DOKill(this Component target)
        {
            return DOTween.tweens.RemoveAll(t => t.target == target);
        }
    }
}
