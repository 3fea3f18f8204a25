// Stand-in for DOTween: tweens advanced each frame by a hidden runner object, their settings and eases.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Only these eases exist here, while DOTween's Ease has many more, such as Linear and
    /// InOutQuad.
    /// </summary>
    public enum Ease { OutQuad, OutFlash, OutSine, InOutSine, InQuint, InExpo, OutExpo, InBack, OutBack, OutElastic, OutBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        /// <summary>
        /// Init takes no settings and returns nothing here. DOTween's Init takes optional
        /// recycling, safe-mode and logging arguments and returns an object for setting capacity.
        /// </summary>
        public static void Init()
        {
            if (runner != null) return;
            tweens.Clear();
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenComponent>();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => Make(null, getter, setter, endValue, duration, L);
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) => Make(null, getter, setter, endValue, duration, (a, b, f) => f == 1 ? b : (int)Math.Round(a + (b - a) * (double)f));

        // The start value is read when the delay ends (or fixed by From); f is the eased position, exact at 0 and 1.
        internal static Tweener Make<T>(object target, DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            Init();
            T start = default;
            var t = new Tweener { target = target, duration = duration };
            t.begin = () => start = get();
            t.apply = f => set(f == 0 ? start : lerp(start, end, f));
            t.from = () => { start = end; end = get(); set(start); t.begin = null; };
            tweens.Add(t);
            return t;
        }

        internal static float L(float a, float b, float f) => f == 1 ? b : a + (b - a) * f;
        internal static Vector3 L(Vector3 a, Vector3 b, float f) => f == 1 ? b : a + (b - a) * f;
        internal static Color L(Color a, Color b, float f) => f == 1 ? b : new Color(L(a.r, b.r, f), L(a.g, b.g, f), L(a.b, b.b, f), L(a.a, b.a, f));

        internal static int Each(object target, Action<Tween> act)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && t.target == target) { act(t); n++; }
            return n;
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in DOTween.tweens.ToArray())
                if (t.active) t.Step(dt);
            DOTween.tweens.RemoveAll(t => !t.active);
        }
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, time, overshoot = 1.70158f;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;
        internal bool active = true, started;

        bool Gone => target is UnityEngine.Object o && o == null;

        internal void Step(float dt)
        {
            if (Gone) { active = false; return; }
            time += dt;
            if (!started)
            {
                if (time < delay) return;
                time -= delay;
                started = true;
                begin?.Invoke();
            }
            if (duration <= 0 || loops >= 0 && time >= duration * loops) { Finish(true); return; }
            int n = (int)(time / duration);
            float f = time / duration - n;
            if (loopType == LoopType.Yoyo && n % 2 == 1) f = 1 - f;
            apply(f > 0 && f < 1 ? EaseManager.Evaluate(ease, f, overshoot) : f);
        }

        internal void Finish(bool callbacks)
        {
            if (!active || loops < 0 && duration > 0) return;
            active = false;
            if (Gone) return;
            if (!started) { started = true; begin?.Invoke(); }
            apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
            if (callbacks) onComplete?.Invoke();
        }

        public void Complete() => Finish(true);

        public void Kill(bool complete = false)
        {
            if (complete) Finish(true);
            active = false;
        }

        public CustomYieldInstruction WaitForCompletion() => new WaitForTween(this);

        sealed class WaitForTween : CustomYieldInstruction
        {
            readonly Tween tween;
            public WaitForTween(Tween tween) { this.tween = tween; }
            public override bool keepWaiting => tween.active;
        }
    }

    public class Tweener : Tween
    {
        internal Action from;
    }

    /// <summary>
    /// This Sequence cannot be created and holds no tweens. In DOTween, DOTween.Sequence() creates
    /// one and tweens are appended, joined or inserted into it.
    /// </summary>
    public sealed class Sequence : Tween
    {
        Sequence() { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshootOrAmplitude = 1.70158f) where T : Tween { t.ease = ease; t.overshoot = overshootOrAmplitude; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.from?.Invoke(); t.from = null; return t; }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        // t runs 0..1; overshootOrAmplitude is the Back overshoot or the Elastic amplitude.
        public static float Evaluate(Ease ease, float t, float overshootOrAmplitude)
        {
            float s = overshootOrAmplitude, u = t - 1;
            switch (ease)
            {
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2);
                case Ease.InOutSine: return (1 - MathF.Cos(t * MathF.PI)) / 2;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.InExpo: return MathF.Pow(2, 10 * u);
                case Ease.OutExpo: return 1 - MathF.Pow(2, -10 * t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: return u * u * ((s + 1) * u + s) + 1;
                case Ease.OutElastic:
                    float a = Math.Max(s, 1), p = 0.3f, k = p / (2 * MathF.PI) * MathF.Asin(1 / a);
                    return a * MathF.Pow(2, -10 * t) * MathF.Sin((t - k) * 2 * MathF.PI / p) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                // OutFlash also lands here and runs as OutQuad. In DOTween, the Flash eases blink
                // and use overshootOrAmplitude as their number of flashes.
                default: return 1 - u * u;
            }
        }
    }
}
