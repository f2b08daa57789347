// Stands in for the Spine runtime (namespace Spine): AnimationState, TrackEntry and Animation, holding their values; nothing is drawn (stand-in; see README).
using System.Collections.Generic;

namespace Spine
{
    /// <summary>A named animation; the stand-in gives every animation a nominal length of one second.</summary>
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }

        public float Duration { get; set; }
    }

    /// <summary>The animation playing on one track.</summary>
    public class TrackEntry
    {
        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }

        public Animation Animation { get; private set; }

        public bool Loop { get; set; }
    }

    /// <summary>The animations playing on a skeleton, one per track.</summary>
    public class AnimationState
    {
        const float NominalDuration = 1f;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(new Animation(animationName ?? string.Empty, NominalDuration), loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}
