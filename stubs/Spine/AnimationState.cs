// Stand-in for the Spine runtime (esotericsoftware) pieces that src/ uses through
// SkeletonAnimation.state; own code, called members only. No skeleton data is loaded, so it
// records which animation each track plays rather than posing bones.
using System;
using System.Collections.Generic;

namespace Spine {
    /// <summary>
    /// One animation set on a track. Time counts seconds since it became the track's current
    /// entry (it starts at -Delay for a queued entry's wait, see AnimationState.Update).
    /// </summary>
    public class TrackEntry {
        internal TrackEntry next;

        internal TrackEntry (int trackIndex, string animationName, bool loop, float delay) {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
            Delay = delay;
        }

        public int TrackIndex { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float Time { get; set; }
        /// <summary>The entry queued to follow this one, or null.</summary>
        public TrackEntry Next { get { return next; } }

        public override string ToString () {
            return AnimationName;
        }
    }

    /// <summary>
    /// Keeps the current (and queued) animation of each track.
    /// </summary>
    public class AnimationState {
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        /// <summary>
        /// Replaces whatever track trackIndex plays (and anything queued after it) with the named
        /// animation, starting it from the beginning.
        /// </summary>
        public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
            CheckArguments(trackIndex, animationName);
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop, 0);
            EnsureTrack(trackIndex);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>
        /// Queues the named animation after the last one on the track. On an empty track it
        /// becomes the current entry at once. delay is the number of seconds after the previous
        /// entry started (or, on an empty track, after now) before this one takes over.
        /// </summary>
        public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay) {
            CheckArguments(trackIndex, animationName);
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop, delay);
            EnsureTrack(trackIndex);
            TrackEntry last = tracks[trackIndex];
            if (last == null) {
                entry.Time = -delay;
                tracks[trackIndex] = entry;
            } else {
                while (last.next != null) last = last.next;
                last.next = entry;
            }
            return entry;
        }

        /// <summary>The entry track trackIndex currently plays, or null.</summary>
        public TrackEntry GetCurrent (int trackIndex) {
            if (trackIndex < 0 || trackIndex >= tracks.Count) return null;
            return tracks[trackIndex];
        }

        public void ClearTrack (int trackIndex) {
            if (trackIndex >= 0 && trackIndex < tracks.Count) tracks[trackIndex] = null;
        }

        public void ClearTracks () {
            tracks.Clear();
        }

        /// <summary>
        /// Moves every track's time on by delta seconds. A queued entry takes over once its
        /// predecessor has played for the queued entry's delay; the time past that carries over.
        /// </summary>
        public void Update (float delta) {
            for (int i = 0; i < tracks.Count; i++) {
                TrackEntry current = tracks[i];
                if (current == null) continue;
                current.Time += delta;
                while (current.next != null && current.Time >= current.next.Delay) {
                    TrackEntry next = current.next;
                    next.Time = current.Time - next.Delay;
                    current.next = null;
                    current = next;
                }
                tracks[i] = current;
            }
        }

        private void EnsureTrack (int trackIndex) {
            while (tracks.Count <= trackIndex) tracks.Add(null);
        }

        private static void CheckArguments (int trackIndex, string animationName) {
            if (trackIndex < 0) throw new ArgumentOutOfRangeException("trackIndex");
            if (string.IsNullOrEmpty(animationName)) throw new ArgumentException("An animation name is required.", "animationName");
        }
    }
}
