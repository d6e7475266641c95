// Stand-in for DOTween (DG.Tweening): the tween types the game builds — Tween, the transform
// Tweener, Sequence — plus TweenCallback and Ease. Every tween moves linearly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Easing curves. Only FusionPopup's field uses the type; the tweens here are all linear.</summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InBack, OutBack, InOutBack }

    /// <summary>
    /// A tween plays from the moment it is first updated (that is when it reads its start value)
    /// until all its loops are done, then calls OnComplete. Time is given as the total time played.
    /// </summary>
    public abstract class Tween
    {
        internal int loops = 1;            // -1 = forever
        internal TweenCallback onComplete;
        internal bool killed;              // dropped: never updated and never calls back again
        internal bool nested;              // played by a Sequence, not by DOTween.ManualUpdate
        internal bool started;
        internal float elapsed;            // total time played, kept by DOTween.ManualUpdate
        int loopIndex;

        internal virtual Transform Target => null;
        internal virtual bool TargetMissing => false;
        internal abstract float LoopDuration { get; }
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : LoopDuration * Math.Max(loops, 1);

        /// <summary>Reads the start values.</summary>
        internal abstract void Startup();
        /// <summary>Shows the state at <paramref name="time"/> within the current loop.</summary>
        internal abstract void Render(float time);
        /// <summary>Goes back to the start of a loop.</summary>
        internal virtual void RestartLoop() { }

        /// <summary>Goes back to the very start (used when an enclosing sequence loops).</summary>
        internal virtual void Rewind()
        {
            loopIndex = 0;
            RestartLoop();
        }

        /// <summary>Plays up to total time <paramref name="time"/>; true once every loop has ended.
        /// A tween whose target was destroyed is marked killed and returns false.</summary>
        internal bool Goto(float time)
        {
            if (TargetMissing) { killed = true; return false; }
            if (!started) { started = true; Startup(); }
            float d = LoopDuration;
            bool finished = loops >= 0 && time >= FullDuration;
            int targetLoop = finished ? Math.Max(loops, 1) : (d > 0 ? (int)(time / d) : 0);
            while (loopIndex < targetLoop)
            {
                Render(d);
                if (killed) return false;
                loopIndex++;
                if (loopIndex < targetLoop || !finished) RestartLoop();
            }
            if (finished) return true;
            Render(time - targetLoop * d);
            return false;
        }

        /// <summary>Jumps to the end values and calls OnComplete (unless the target is gone).</summary>
        internal void Complete()
        {
            if (killed) return;
            if (loops < 0)
            {
                if (TargetMissing) { killed = true; return; }
                if (!started) { started = true; Startup(); }
                Render(LoopDuration);
            }
            else
            {
                Goto(FullDuration);
            }
            if (killed) return;
            killed = true;
            onComplete?.Invoke();
        }

        internal void Kill(bool complete)
        {
            if (complete) Complete();
            killed = true;
        }
    }

    /// <summary>Tweens one Vector3 property of a transform (position, one axis of it, or scale).</summary>
    public sealed class Tweener : Tween
    {
        readonly Transform target;
        readonly Func<Transform, Vector3> getter;
        readonly Action<Transform, Vector3> setter;
        readonly Vector3 end;
        readonly float duration;
        Vector3 start;

        internal Tweener(Transform target, Func<Transform, Vector3> getter, Action<Transform, Vector3> setter,
            Vector3 end, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
        }

        internal override Transform Target => target;
        internal override bool TargetMissing => target == null;
        internal override float LoopDuration => Math.Max(duration, 0f);

        internal override void Startup() => start = getter(target);

        internal override void Render(float time)
        {
            float f = duration <= 0 ? 1f : Math.Min(Math.Max(time / duration, 0f), 1f);
            setter(target, Vector3.Lerp(start, end, f));
        }

        internal override void Rewind()
        {
            base.Rewind();
            if (started && target != null) Render(0f);
        }
    }

    /// <summary>
    /// Plays its tweens in steps: Append starts a new step after the previous ones end, Join adds a
    /// tween to the last step. A step lasts as long as its longest tween. A tween in the sequence
    /// reads its start value when its step begins and calls its own OnComplete when it ends. If a
    /// tween's target is destroyed, the whole sequence is dropped silently.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<List<Tween>> steps = new List<List<Tween>>();
        readonly HashSet<Tween> done = new HashSet<Tween>();

        internal Sequence() { }

        public Sequence Append(Tween t)
        {
            Adopt(t);
            steps.Add(new List<Tween> { t });
            return this;
        }

        public Sequence Join(Tween t)
        {
            if (steps.Count == 0) return Append(t);
            Adopt(t);
            steps[steps.Count - 1].Add(t);
            return this;
        }

        static void Adopt(Tween t)
        {
            t.nested = true;
            DOTween.Forget(t);
        }

        static float StepDuration(List<Tween> step)
        {
            float d = 0f;
            foreach (var t in step) d = Math.Max(d, t.FullDuration);
            return d;
        }

        internal override float LoopDuration
        {
            get
            {
                float d = 0f;
                foreach (var step in steps) d += StepDuration(step);
                return d;
            }
        }

        internal override void Startup() { }

        internal override void Render(float time)
        {
            float stepStart = 0f;
            for (int i = 0; i < steps.Count; i++)
            {
                if (time < stepStart) return;
                var step = steps[i];
                float stepEnd = stepStart + StepDuration(step);
                // Once the step is over, its tweens go to their very end (no rounding left over).
                float local = time >= stepEnd ? float.PositiveInfinity : time - stepStart;
                for (int j = 0; j < step.Count; j++)
                {
                    var t = step[j];
                    if (done.Contains(t)) continue;
                    if (t.Goto(Math.Min(local, t.FullDuration)))
                    {
                        done.Add(t);
                        t.onComplete?.Invoke();
                    }
                    if (t.killed) killed = true;
                    if (killed) return;
                }
                stepStart = stepEnd;
            }
        }

        internal override void RestartLoop()
        {
            for (int i = steps.Count - 1; i >= 0; i--)
                for (int j = steps[i].Count - 1; j >= 0; j--)
                    steps[i][j].Rewind();
            done.Clear();
        }
    }
}
