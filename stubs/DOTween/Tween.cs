// Replacement for the DOTween library (not available here): a tween moves one value of a target from a start to an
// end over frames with easing. Every tween is ticked by Time.deltaTime from a hidden DontDestroyOnLoad "[DOTween]"
// object whose Update advances them, as DOTween does.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InExpo, OutExpo, InBack, OutBack }
    public enum RotateMode { Fast }
    public enum AxisConstraint { None, X, Y }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal Object target;
        internal float duration, delay, elapsed, createdAt;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal bool active = true, playing = true, started;
        internal TweenCallback onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float eased);

        // Starts on the frame after its creation; the delay runs first, then the start value is taken (unless From
        // gave one) and the value goes start + (end - start) * ease(elapsed / duration). OnComplete follows the end.
        internal void Tick(float dt)
        {
            if (!active || !playing || Time.time <= createdAt) return;
            if (target == null) { active = false; return; }
            if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            // (a hair of slack so that summed frame times of exactly the duration finish it)
            float t = elapsed + 1e-5f >= duration ? 1 : elapsed / duration;
            Apply(Evaluate(ease, t));
            if (t < 1) return;
            active = false;
            onComplete?.Invoke();
        }

        static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f; // the Back overshoot
            return e switch
            {
                Ease.Linear => t,
                Ease.InQuad => t * t,
                Ease.OutQuad => t * (2 - t),
                Ease.InExpo => t == 0 ? 0 : System.MathF.Pow(2, 10 * (t - 1)),
                Ease.OutExpo => t == 1 ? 1 : 1 - System.MathF.Pow(2, -10 * t),
                Ease.InBack => t * t * ((s + 1) * t - s),
                _ => (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1,
            };
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void FromEnd();
    }

    sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() => TweenManager.Update(Time.deltaTime);
    }

    static class TweenManager
    {
        static DOTweenComponent _runner;
        static readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (_runner == null)
            {
                // First tween, or the old runner was destroyed: its tweens go with it.
                _tweens.Clear();
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<DOTweenComponent>();
            }
            t.createdAt = Time.time;
            _tweens.Add(t);
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in _tweens.ToArray())
                t.Tick(dt);
            _tweens.RemoveAll(t => !t.active);
        }

        internal static int Kill(Object target)
        {
            int n = 0;
            foreach (Tween t in _tweens)
                if (t.active && t.target == target) { t.active = false; n++; }
            return n;
        }
    }
}

namespace DG.Tweening.Core
{
    // One tween of a T1 value that is eased between T2 start and end values.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        public TPlugOptions plugOptions;
        internal System.Func<T2> getter;
        internal System.Action<T1> setter;
        internal System.Func<T2, T2, float, T1> lerp;
        bool _hasStart;

        internal override void Startup() { if (!_hasStart) startValue = getter(); }
        internal override void Apply(float eased) => setter(lerp(startValue, endValue, eased));

        internal override void FromEnd()
        {
            T2 from = endValue;
            endValue = getter();
            SetStart(from, true);
        }

        internal void SetStart(T2 from, bool setImmediately)
        {
            startValue = from;
            _hasStart = true;
            if (setImmediately) setter(lerp(from, from, 0));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { public AxisConstraint axisConstraint; }
    public struct ColorOptions { }
}
