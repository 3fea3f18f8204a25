// Stand-in for DOTween: the shortcut tweens on transforms, UI graphics, canvas groups and rect transforms.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// None of these shortcuts take DOTween's optional snapping argument, so the values they
        /// set are never rounded to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) => DOTween.Make(t, () => t.position, v => t.position = v, endValue, duration, DOTween.L);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) => X(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) => Y(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) => DOTween.Make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, DOTween.L);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) => X(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) => Y(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => DOTween.Make(t, () => t.localScale, v => t.localScale = v, endValue, duration, DOTween.L);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) => X(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) => Y(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, false, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, true, endValue, duration, mode);

        // Punch and shake swing around the start value and land back on it.
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity) =>
            DOTween.Make(t, () => t.localScale, v => t.localScale = v, Vector3.zero, duration, (s, e, f) => s + Punch(punch, f, vibrato * duration, elasticity));

        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity) =>
            DOTween.Make(t, () => t.localRotation, q => t.localRotation = q, Quaternion.identity, duration,
                (s, e, f) => f == 1 ? s : Quaternion.Euler(s.eulerAngles + Punch(punch, f, vibrato * duration, elasticity)));

        /// <summary>
        /// Vibrato and the other arguments have no defaults here, unlike DOTween.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) =>
            DOTween.Make(t, () => t.localPosition, v => t.localPosition = v, Vector3.zero, duration, (s, e, f) =>
            {
                if (f == 1) return s;
                // The offset's direction steps by a fixed angle per vibration, and randomness and
                // snapping are ignored. DOTween's shake picks random directions within the
                // randomness angle and can snap to whole numbers.
                float a = (int)(f * vibrato * duration + 1) * 2.4f;
                return s + new Vector3(MathF.Cos(a), MathF.Sin(a), 0) * (strength * (fadeOut ? 1 - f : 1));
            });

        // As in DOTween, completing runs OnComplete; withCallbacks is about a Sequence's inner callbacks.
        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.Each(target, tw => tw.Finish(true));
        public static int DOKill(this Component target, bool complete = false) => DOTween.Each(target, tw => tw.Kill(complete));

        internal static Tweener X(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, float endValue, float duration) =>
            DOTween.Make(target, () => get().x, x => { var v = get(); v.x = x; set(v); }, endValue, duration, DOTween.L);

        static Tweener Y(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, float endValue, float duration) =>
            DOTween.Make(target, () => get().y, y => { var v = get(); v.y = y; set(v); }, endValue, duration, DOTween.L);

        // Fast turns each angle the short way; FastBeyond360 runs the Euler angles straight to the end values.
        static Tweener Rotate(Transform t, bool local, Vector3 endValue, float duration, RotateMode mode) =>
            DOTween.Make(t, () => (local ? t.localRotation : t.rotation).eulerAngles, v =>
            {
                if (local) t.localRotation = Quaternion.Euler(v);
                else t.rotation = Quaternion.Euler(v);
            }, endValue, duration, (a, b, f) => f == 1 ? b : a + (mode == RotateMode.Fast ? new Vector3(Turn(a.x, b.x), Turn(a.y, b.y), Turn(a.z, b.z)) : b - a) * f);

        static float Turn(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

        static Vector3 Punch(Vector3 punch, float f, float cycles, float elasticity)
        {
            float w = MathF.Sin(f * cycles * 2 * MathF.PI);
            return punch * ((1 - f) * (w < 0 ? w * Math.Clamp(elasticity, 0, 1) : w));
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            DOTween.Make(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, endValue, duration, DOTween.L);

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) => DOTween.Make(g, () => g.color, c => g.color = c, endValue, duration, DOTween.L);
        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) => DOTween.Make(g, () => g.alpha, a => g.alpha = a, endValue, duration, DOTween.L);

        /// <summary>
        /// Unlike DOTween's DOAnchorPosX, this one has no snapping argument.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration) =>
            ShortcutExtensions.X(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration);
    }
}
