// Stand-in for the Spine-Unity SkeletonAnimation component that src/ uses (both as
// SkeletonAnimation and as Spine.Unity.SkeletonAnimation); own code, called members only.
// It renders nothing: it keeps the animation set on each track.

namespace Spine.Unity {
    public class SkeletonAnimation : UnityEngine.MonoBehaviour {
        /// <summary>
        /// Per-track animations. Created with the component, so it is never null here (the game
        /// still checks for null, as the real one can be null before it initializes). Not copied
        /// by Instantiate: a copy starts with its own empty state and Awake fills track 0.
        /// </summary>
        [System.NonSerialized]
        public Spine.AnimationState state = new Spine.AnimationState();

        /// <summary>Whether an animation set through AnimationName (or replayed by Reset) loops.</summary>
        public bool loop;

        /// <summary>Playback speed; Update advances the tracks by Time.deltaTime times this.</summary>
        public float timeScale = 1f;

        // The animation last given to AnimationName; Reset plays it again.
        private string animationName;

        /// <summary>
        /// Gets the name track 0 plays now (null when it plays nothing). Setting a name that is
        /// already playing leaves it running; setting another starts it on track 0 with the
        /// current loop value; null or empty clears track 0. The value is also what Reset replays.
        /// </summary>
        public string AnimationName {
            get {
                TrackEntry current = state == null ? null : state.GetCurrent(0);
                return current == null ? null : current.AnimationName;
            }
            set {
                animationName = value;
                if (state == null) return;
                TrackEntry current = state.GetCurrent(0);
                if (current != null && current.AnimationName == value) return;
                if (string.IsNullOrEmpty(value))
                    state.ClearTrack(0);
                else
                    state.SetAnimation(0, value, loop);
            }
        }

        /// <summary>
        /// Starts over: clears every track, then plays the last AnimationName value (if any) on
        /// track 0 from the beginning with the current loop value.
        /// </summary>
        public virtual void Reset () {
            if (state == null) state = new Spine.AnimationState();
            state.ClearTracks();
            if (!string.IsNullOrEmpty(animationName))
                state.SetAnimation(0, animationName, loop);
        }

        /// <summary>
        /// Starts the last AnimationName value on track 0 if that track is empty (as for a copy
        /// made by Instantiate, which does not carry the tracks over).
        /// </summary>
        public virtual void Awake () {
            if (state == null) state = new Spine.AnimationState();
            if (state.GetCurrent(0) == null && !string.IsNullOrEmpty(animationName))
                state.SetAnimation(0, animationName, loop);
        }

        /// <summary>Frame step: advances the track times.</summary>
        public virtual void Update () {
            if (state != null) state.Update(UnityEngine.Time.deltaTime * timeScale);
        }
    }
}

/// <summary>The same component under the global name most of the game uses.</summary>
public class SkeletonAnimation : Spine.Unity.SkeletonAnimation {
}
