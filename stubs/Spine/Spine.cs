// Stand-in for the Spine runtime (namespace Spine): AnimationState, TrackEntry and Animation, as far
// as the game drives them. There is no skeleton data here, so every animation lasts two seconds.
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class Animation
    {
        public float Duration { get; } = 2f;
    }

    /// <summary>An animation playing on one track.</summary>
    public class TrackEntry
    {
        readonly bool loop;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            this.loop = loop;
        }

        public float TrackTime { get; set; }

        public Animation Animation { get; }

        /// <summary>Raised each time the animation reaches its end.</summary>
        public event TrackEntryDelegate Complete;

        /// <summary>
        /// Moves TrackTime on by <paramref name="delta"/>. Each time it passes the duration, Complete
        /// is raised; a looping entry first wraps TrackTime back (so a handler may set it freely).
        /// </summary>
        internal void Advance(float delta)
        {
            float duration = Animation.Duration;
            float before = TrackTime;
            TrackTime += delta;
            if (loop)
            {
                if (duration <= 0f || TrackTime < duration) return;
                int passes = (int)(TrackTime / duration);
                TrackTime -= passes * duration;
                for (int i = 0; i < passes; i++) Complete?.Invoke(this);
            }
            else if (before < duration && TrackTime >= duration)
            {
                Complete?.Invoke(this);
            }
        }
    }

    public class AnimationState
    {
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        /// <summary>Starts the named animation on the track, replacing what played there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var entry = new TrackEntry(new Animation(), loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Advances the entry playing on each track.</summary>
        internal void Update(float delta)
        {
            foreach (var entry in tracks.ToArray()) entry?.Advance(delta);
        }
    }
}
