// A stand-in for the Prime31.ZestKit tween library: a small working replacement with only the
// members that the game's scripts call, written from those callers. Tweens step every frame of
// the engine stand-in, in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.ZestKit
{
    public enum EaseType { Linear, SineIn }

    public interface ITweenable
    {
        void start();
    }

    public interface ITween<T> : ITweenable where T : struct
    {
        ITween<T> setFrom(T from);
        ITween<T> setDelay(float delay);
        ITween<T> setEaseType(EaseType easeType);
        ITween<T> setCompletionHandler(Action<ITween<T>> completionHandler);
    }

    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        internal Action next;

        protected void Run() => running.Add(this);

        // Returns true once the tween is over.
        protected abstract bool Step(float seconds);

        /// <summary>
        /// Tweens here advance only when the host calls this with each frame's time, while ZestKit
        /// drives its running tweens from its own per-frame update.
        /// </summary>
        internal static void StepAll(float seconds)
        {
            foreach (var tween in running.ToArray())
                if (tween.Step(seconds)) running.Remove(tween);
        }
    }

    class Tween<T> : Tween, ITween<T> where T : struct
    {
        readonly Transform target;
        readonly Func<T> get;
        readonly Action<T> set;
        readonly Func<T, T, float, T> lerp;
        readonly T to;
        readonly float duration;
        T from;
        bool hasFrom, moving;
        float delay, elapsed;
        EaseType easeType;
        Action<ITween<T>> completionHandler;

        public Tween(Transform target, Func<T> get, Action<T> set, Func<T, T, float, T> lerp, T to, float duration)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.lerp = lerp;
            this.to = to;
            this.duration = duration;
        }

        public ITween<T> setFrom(T from)
        {
            this.from = from;
            hasFrom = true;
            return this;
        }

        public ITween<T> setDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public ITween<T> setEaseType(EaseType easeType)
        {
            this.easeType = easeType;
            return this;
        }

        public ITween<T> setCompletionHandler(Action<ITween<T>> completionHandler)
        {
            this.completionHandler = completionHandler;
            return this;
        }

        public void start() => Run();

        // Waits out the delay, then moves from the start value to the target; a destroyed target
        // stops the tween without its completion handler.
        protected override bool Step(float seconds)
        {
            if (target == null) return true;
            elapsed += seconds;
            if (elapsed < delay) return false;
            if (!moving)
            {
                moving = true;
                if (!hasFrom) from = get();
            }
            var progress = duration > 0 ? (elapsed - delay) / duration : 1f;
            if (progress < 1f)
            {
                set(lerp(from, to, easeType == EaseType.SineIn ? 1f - (float)Math.Cos(progress * Math.PI / 2) : progress));
                return false;
            }
            set(to);
            completionHandler?.Invoke(this);
            next?.Invoke();
            return true;
        }
    }

    // Runs the appended tweens one after another.
    public class TweenChain
    {
        readonly List<ITweenable> tweens = new List<ITweenable>();

        public TweenChain appendTween(ITweenable tween)
        {
            tweens.Add(tween);
            return this;
        }

        public void start() => Start(0);

        void Start(int index)
        {
            if (index >= tweens.Count) return;
            ((Tween)tweens[index]).next = () => Start(index + 1);
            tweens[index].start();
        }
    }

    public static class ZestKitExtensions
    {
        public static ITween<Vector3> ZKlocalScaleTo(this Transform self, Vector3 to, float duration) =>
            new Tween<Vector3>(self, () => self.localScale, value => self.localScale = value, (a, b, t) => a + (b - a) * t, to, duration);

        public static ITween<Vector3> ZKlocalPositionTo(this Transform self, Vector3 to, float duration) =>
            new Tween<Vector3>(self, () => self.localPosition, value => self.localPosition = value, (a, b, t) => a + (b - a) * t, to, duration);

        public static ITween<Vector2> ZKanchoredPositionTo(this RectTransform self, Vector2 to, float duration) =>
            new Tween<Vector2>(self, () => self.anchoredPosition, value => self.anchoredPosition = value, (a, b, t) => a + (b - a) * t, to, duration);
    }
}
