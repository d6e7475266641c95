// Stand-in for DOTween (DG.Tweening): the tweens the game builds (DOMove, DOMoveX and DOScale on a
// Transform, Sequence with Append and Join), SetLoops, OnComplete and DOKill. Every tween moves
// linearly in the frame loop: the engine host calls DOTween.ManualUpdate once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Easing curves; FusionPopup only holds one, the tweens here are linear.</summary>
    public enum Ease { Linear, OutBack }

    public abstract class Tween
    {
        internal int loops = 1;
        internal TweenCallback onComplete;
        internal bool killed;
        internal float elapsed;

        /// <summary>One loop's length.</summary>
        internal abstract float Duration { get; }

        internal abstract bool TargetGone { get; }

        /// <summary>Shows the tween at time t of its play; true once it has ended.</summary>
        internal abstract bool Goto(float t);
    }

    /// <summary>Moves one Vector3 of a transform from where it is when the tween starts.</summary>
    public sealed class Tweener : Tween
    {
        internal readonly Transform target;
        readonly Func<Transform, Vector3> get;
        readonly Action<Transform, Vector3> set;
        readonly Vector3 end;
        readonly float duration;
        Vector3 start;
        bool started;

        internal Tweener(Transform target, Func<Transform, Vector3> get, Action<Transform, Vector3> set, Vector3 end, float duration)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
        }

        internal override float Duration { get { return duration; } }

        internal override bool TargetGone { get { return target == null; } }

        internal override bool Goto(float t)
        {
            if (!started)
            {
                started = true;
                start = get(target);
            }
            bool ended = loops >= 0 && t >= duration * loops;
            set(target, Vector3.Lerp(start, end, ended || duration <= 0 ? 1 : t % duration / duration));
            return ended;
        }
    }

    /// <summary>Steps played one after another: Append starts a step, Join adds to the last one.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<List<Tween>> steps = new List<List<Tween>>();

        public Sequence Append(Tween t)
        {
            DOTween.running.Remove(t);
            steps.Add(new List<Tween> { t });
            return this;
        }

        public Sequence Join(Tween t)
        {
            DOTween.running.Remove(t);
            steps[steps.Count - 1].Add(t);
            return this;
        }

        static float Length(List<Tween> step) { return step.Max(t => t.Duration); }

        internal override float Duration { get { return steps.Sum(Length); } }

        internal override bool TargetGone { get { return steps.Any(step => step.Any(t => !t.killed && t.TargetGone)); } }

        internal override bool Goto(float t)
        {
            float stepStart = 0;
            foreach (List<Tween> step in steps)
            {
                if (t < stepStart) return false;
                foreach (Tween tween in step)
                    if (!tween.killed && tween.Goto(t - stepStart))
                    {
                        tween.killed = true;
                        if (tween.onComplete != null) tween.onComplete();
                    }
                stepStart += Length(step);
            }
            return t >= stepStart;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            running.Add(t);
            return t;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in running.ToArray())
            {
                if (t.killed) continue;
                if (t.TargetGone)
                {
                    t.killed = true;
                    continue;
                }
                t.elapsed += deltaTime;
                if (t.Goto(t.elapsed)) End(t);
            }
            running.RemoveAll(t => t.killed);
        }

        public static int KillAll(bool complete = false) { return Kill(running.ToArray(), complete); }

        internal static int Kill(IEnumerable<Tween> tweens, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.Where(t => !t.killed).ToArray())
            {
                count++;
                if (complete && !t.TargetGone)
                {
                    t.Goto(t.Duration * Math.Max(t.loops, 1));
                    End(t);
                }
                t.killed = true;
            }
            running.RemoveAll(t => t.killed);
            return count;
        }

        static void End(Tween t)
        {
            t.killed = true;
            if (t.onComplete != null) t.onComplete();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, t => t.position, (t, v) => t.position = v, endValue, duration));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, t => t.position, (t, v) => t.position = new Vector3(v.x, t.position.y, t.position.z),
                new Vector3(endValue, 0, 0), duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, t => t.localScale, (t, v) => t.localScale = v, endValue, duration));
        }

        /// <summary>Kills the tweens on this transform; complete first puts them at their end and calls OnComplete.</summary>
        public static int DOKill(this Transform target, bool complete = false)
        {
            return DOTween.Kill(DOTween.running.OfType<Tweener>().Where(t => ReferenceEquals(t.target, target)), complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Plays the tween that many times (-1: forever), each time from its start value.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
