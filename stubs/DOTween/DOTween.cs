// Stand-in for DOTween (DG.Tweening): real tweens stepped by the engine's frames. A value moves from its start (read when
// the tween first runs) to its end over the duration; OnComplete runs once at the end; Kill stops without completing;
// Pause holds; a tween whose target was destroyed stops quietly. Only the members the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<in T>(T value);

    /// <summary>Linear, or DOTween's default easing curve (OutQuad).</summary>
    public enum Ease { OutQuad, Linear }
    public enum LogBehaviour { ErrorsOnly }
    public enum RotateMode { FastBeyond360 }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool paused, killed;
        internal Func<Action<float>> startup;   // reads the start value, gives the step for an eased fraction
        internal Action<float> apply;
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTween() => Engine.Resetting += () => tweens.Clear();

        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
            => DOTweenComponent.Ensure();

        /// <summary>A tween with no target from startValue to endValue.</summary>
        public static Tween To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => Add(null, duration, () => f => setter(startValue + (endValue - startValue) * f));

        /// <summary>Stops the target's tweens without completing them.</summary>
        public static void Kill(object target)
        {
            foreach (Tween t in tweens.ToArray()) if (ReferenceEquals(t.target, target)) Remove(t);
        }

        /// <summary>Whether a tween of the target is running or paused.</summary>
        public static bool IsTweening(object target) => tweens.Exists(t => ReferenceEquals(t.target, target));

        public static void Pause(object target)
        {
            foreach (Tween t in tweens) if (ReferenceEquals(t.target, target)) t.paused = true;
        }

        internal static Tween Add(object target, float duration, Func<Action<float>> startup)
        {
            DOTweenComponent.Ensure();
            var t = new Tween { target = target, duration = duration, startup = startup };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.paused) continue;
                if (t.target is UnityEngine.Object o && o == null) { Remove(t); continue; }
                t.elapsed += deltaTime;
                if (t.duration <= 0 || t.elapsed + 1e-5f >= t.duration) Finish(t);
                else Apply(t, t.elapsed / t.duration);
            }
        }

        /// <summary>Sets the value for the fraction; a throwing setter is printed and its tween dropped.</summary>
        static bool Apply(Tween t, float fraction)
        {
            bool ok = false;
            Engine.Safe(() =>
            {
                if (t.apply == null) t.apply = t.startup();
                t.apply(t.ease == Ease.Linear ? fraction : 1 - (1 - fraction) * (1 - fraction));
                ok = true;
            });
            if (!ok) Remove(t);
            return ok;
        }

        static void Finish(Tween t)
        {
            if (!Apply(t, 1f)) return;
            Remove(t);
            TweenCallback done = t.onComplete;
            if (done != null) Engine.Safe(() => done());
        }

        static void Remove(Tween t)
        {
            t.killed = true;
            tweens.Remove(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
            => DOTween.Add(target, duration, () => { Vector3 s = target.position; return f => target.position = s + (endValue - s) * f; });

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
            => DOFloat(target, endValue, duration, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; });

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => DOTween.Add(target, duration, () => { Vector3 s = target.localPosition; return f => target.localPosition = s + (endValue - s) * f; });

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
            => DOFloat(target, endValue, duration, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; });

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
            => DOFloat(target, endValue, duration, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; });

        /// <summary>One coordinate from its value at the first step to endValue; the others stay free.</summary>
        static Tween DOFloat(Transform target, float endValue, float duration, Func<float> get, Action<float> set)
            => DOTween.Add(target, duration, () => { float s = get(); return f => set(s + (endValue - s) * f); });

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTween.Add(target, duration, () => { Vector3 s = target.localScale; return f => target.localScale = s + (endValue - s) * f; });

        /// <summary>FastBeyond360: to the end angles as given, the whole way round.</summary>
        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
            => DOTween.Add(target, duration, () => { Vector3 s = target.localEulerAngles; return f => target.localEulerAngles = s + (endValue - s) * f; });

        /// <summary>Stops the tweens whose target is this very component (not its transform's).</summary>
        public static void DOKill(this Component target) => DOTween.Kill(target);
        public static void DOPause(this Component target) => DOTween.Pause(target);
    }
}
