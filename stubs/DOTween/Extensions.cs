// Replacement for the DOTween library (not available here): the shortcut methods that start tweens on Transforms
// and SpriteRenderers, the settings chained on a tween (SetEase, SetDelay, OnComplete, From) and its controls.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform t, Vector3 end, float duration) =>
            Move(t, end, duration, AxisConstraint.None);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform t, float end, float duration) =>
            Move(t, new Vector3(end, 0, 0), duration, AxisConstraint.X);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform t, float end, float duration) =>
            Move(t, new Vector3(0, end, 0), duration, AxisConstraint.Y);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, Vector3 end, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, Vector3.LerpUnclamped, end, duration, new VectorOptions());
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, float end, float duration) =>
            t.DOScale(new Vector3(end, end, end), duration);

        // Fast: each angle turns the shortest way to its end.
        public static TweenerCore<Quaternion, Vector3, VectorOptions> DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            To(t, () => t.eulerAngles, q => t.rotation = q, (s, e, p) => Quaternion.Euler(s + new Vector3(
                Mathf.DeltaAngle(s.x, e.x), Mathf.DeltaAngle(s.y, e.y), Mathf.DeltaAngle(s.z, e.z)) * p), end, duration, new VectorOptions());

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer r, float end, float duration) =>
            Paint(r, new Color(0, 0, 0, end), duration, true);
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer r, Color end, float duration) =>
            Paint(r, end, duration, false);

        // Kills the tweens of this target; returns how many.
        public static int DOKill(this Component target) => TweenManager.Kill(target);

        static TweenerCore<Vector3, Vector3, VectorOptions> Move(Transform t, Vector3 end, float duration, AxisConstraint axis) =>
            To(t, () => t.position, v => t.position = Constrain(t.position, v, axis), Vector3.LerpUnclamped, end, duration,
                new VectorOptions { axisConstraint = axis });

        static TweenerCore<Color, Color, ColorOptions> Paint(SpriteRenderer r, Color end, float duration, bool alphaOnly) =>
            To(r, () => r.color, c => r.color = alphaOnly ? new Color(r.color.r, r.color.g, r.color.b, c.a) : c,
                Color.LerpUnclamped, end, duration, new ColorOptions());

        // v's constrained axis over current (v itself when unconstrained).
        internal static Vector3 Constrain(Vector3 current, Vector3 v, AxisConstraint axis) =>
            axis == AxisConstraint.X ? new Vector3(v.x, current.y, current.z)
            : axis == AxisConstraint.Y ? new Vector3(current.x, v.y, current.z) : v;

        static TweenerCore<T1, T2, O> To<T1, T2, O>(Object target, System.Func<T2> getter, System.Action<T1> setter,
            System.Func<T2, T2, float, T1> lerp, T2 end, float duration, O options) where O : struct
        {
            var tw = new TweenerCore<T1, T2, O> { target = target, getter = getter, setter = setter, lerp = lerp,
                endValue = end, duration = duration, plugOptions = options };
            TweenManager.Add(tw);
            return tw;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        // The end value becomes the start (the target jumps there) and the tween runs to the current value.
        public static T From<T>(this T t) where T : Tweener { t.FromEnd(); return t; }

        // Starts from value (on the constrained axis, or on all three); isRelative adds the current value to it.
        public static TweenerCore<Vector3, Vector3, VectorOptions> From(this TweenerCore<Vector3, Vector3, VectorOptions> t,
            float value, bool setImmediately = true, bool isRelative = false)
        {
            Vector3 v = new Vector3(value, value, value) + (isRelative ? t.getter() : Vector3.zero);
            t.SetStart(ShortcutExtensions.Constrain(t.endValue, v, t.plugOptions.axisConstraint), setImmediately);
            return t;
        }

        // Starts from that alpha.
        public static TweenerCore<Color, Color, ColorOptions> From(this TweenerCore<Color, Color, ColorOptions> t,
            float alpha, bool setImmediately = true)
        {
            Color c = t.endValue;
            c.a = alpha;
            t.SetStart(c, setImmediately);
            return t;
        }
    }

    // Controls; like DOTween they do nothing on a null tween.
    public static class TweenExtensions
    {
        public static void Kill(this Tween t) { if (t != null) t.active = false; }
        public static void Pause(this Tween t) { if (t != null) t.playing = false; }
        public static void PlayForward(this Tween t) { if (t != null) t.playing = true; }
    }
}
