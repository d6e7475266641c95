// Stand-in for DOTween (DG.Tweening): the DOTween entry point, the transform shortcuts the game
// calls (DOMove, DOMoveX, DOScale, DOKill) and the chained settings (SetLoops, OnComplete).
// The engine host drives every tween by calling DOTween.ManualUpdate once per frame.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Playing top-level tweens, in creation order. Tweens inside a sequence are not here.
        static readonly List<Tween> active = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        internal static void Forget(Tween t) => active.Remove(t);

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>
        /// Advances every playing tween by <paramref name="deltaTime"/>, in creation order. Tweens
        /// created during the update (in callbacks) start on the next one. If a callback throws,
        /// the other tweens still advance and the first exception is rethrown at the end.
        /// </summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            ExceptionDispatchInfo error = null;
            foreach (var t in active.ToArray())
            {
                if (t.killed || t.nested) continue;
                try
                {
                    t.elapsed += deltaTime;
                    if (t.Goto(t.elapsed))
                    {
                        t.killed = true;
                        t.onComplete?.Invoke();
                    }
                }
                catch (Exception e)
                {
                    t.killed = true;
                    if (error == null) error = ExceptionDispatchInfo.Capture(e);
                }
            }
            Sweep();
            error?.Throw();
        }

        /// <summary>Kills every playing tween (completing it first if asked); returns how many.</summary>
        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (var t in active.ToArray())
            {
                if (t.killed || t.nested) continue;
                count++;
                t.Kill(complete);
            }
            Sweep();
            return count;
        }

        internal static int Kill(Transform target, bool complete)
        {
            int count = 0;
            foreach (var t in active.ToArray())
            {
                if (t.killed || t.nested || !ReferenceEquals(t.Target, target)) continue;
                count++;
                t.Kill(complete);
            }
            Sweep();
            return count;
        }

        static void Sweep() => active.RemoveAll(t => t.killed || t.nested);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, t => t.position, (t, v) => t.position = v, endValue, duration));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, t => t.position,
                (t, v) => { Vector3 p = t.position; p.x = v.x; t.position = p; },
                new Vector3(endValue, 0f, 0f), duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, t => t.localScale, (t, v) => t.localScale = v, endValue, duration));
        }

        /// <summary>
        /// Kills the playing tweens that target this transform (not those inside a sequence).
        /// With <paramref name="complete"/>, each first jumps to its end values and calls OnComplete.
        /// </summary>
        public static int DOKill(this Transform target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Plays the tween <paramref name="loops"/> times (-1 = forever), each time from the start value.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops;
            return t;
        }

        /// <summary>Sets the callback called once the tween has ended (replacing any earlier one).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
