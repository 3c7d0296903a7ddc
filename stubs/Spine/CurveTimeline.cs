// Stand-in for the Spine runtime (esotericsoftware) pieces that src/Spine/*.cs use; own code, called members only.

namespace Spine {
    /// <summary>
    /// Base of keyed timelines. Nothing here sets a curve, so every segment between two keys eases
    /// linearly.
    /// </summary>
    public abstract class CurveTimeline {
        protected CurveTimeline (int frameCount) {
        }

        public abstract void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha);

        /// <summary>
        /// Eased fraction for the segment that starts at key frameIndex, given the linear fraction
        /// percent (0..1) of the way to the next key.
        /// </summary>
        public float GetCurvePercent (int frameIndex, float percent) {
            return percent < 0 ? 0 : (percent > 1 ? 1 : percent);
        }
    }
}
