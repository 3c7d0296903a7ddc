// Stand-in for the Spine runtime (esotericsoftware) pieces that src/Spine/*.cs use; own code, called members only.
using System;

namespace Spine {
    /// <summary>
    /// Base of keyed timelines. Each segment between key i and key i + 1 has its own easing curve:
    /// linear (the default), stepped (holds key i until key i + 1) or a cubic bezier from (0,0) to
    /// (1,1) through two control points.
    /// </summary>
    public abstract class CurveTimeline {
        private const int LINEAR = 0, STEPPED = 1, BEZIER = 2;
        private const int CURVE_ENTRIES = 5; // type, cx1, cy1, cx2, cy2
        private const int BEZIER_ITERATIONS = 24;

        private readonly int frameCount;
        private readonly float[] curves;

        protected CurveTimeline (int frameCount) {
            this.frameCount = frameCount;
            curves = new float[Math.Max(0, frameCount - 1) * CURVE_ENTRIES];
        }

        /// <summary>Number of keys; there is one curve per segment, FrameCount - 1 in all.</summary>
        public int FrameCount { get { return frameCount; } }

        public abstract void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha);

        public void SetLinear (int frameIndex) {
            curves[CurveOffset(frameIndex)] = LINEAR;
        }

        public void SetStepped (int frameIndex) {
            curves[CurveOffset(frameIndex)] = STEPPED;
        }

        /// <summary>
        /// Eases the segment starting at key frameIndex with a bezier through (cx1, cy1) and
        /// (cx2, cy2). The x values are clamped to 0..1 so time always moves forward.
        /// </summary>
        public void SetCurve (int frameIndex, float cx1, float cy1, float cx2, float cy2) {
            int i = CurveOffset(frameIndex);
            curves[i] = BEZIER;
            curves[i + 1] = Clamp01(cx1);
            curves[i + 2] = cy1;
            curves[i + 3] = Clamp01(cx2);
            curves[i + 4] = cy2;
        }

        /// <summary>
        /// Eased fraction for the segment that starts at key frameIndex, given the linear fraction
        /// percent (0..1) of the way to the next key.
        /// </summary>
        public float GetCurvePercent (int frameIndex, float percent) {
            percent = Clamp01(percent);
            if (frameIndex < 0 || frameIndex >= frameCount - 1) return percent;
            int i = frameIndex * CURVE_ENTRIES;
            switch ((int)curves[i]) {
            case STEPPED:
                return 0;
            case BEZIER:
                return SolveBezier(curves[i + 1], curves[i + 2], curves[i + 3], curves[i + 4], percent);
            default:
                return percent;
            }
        }

        private int CurveOffset (int frameIndex) {
            if (frameIndex < 0 || frameIndex >= frameCount - 1)
                throw new ArgumentOutOfRangeException("frameIndex", "Curves belong to segments 0.." + (frameCount - 2) + ".");
            return frameIndex * CURVE_ENTRIES;
        }

        private static float Clamp01 (float value) {
            return value < 0 ? 0 : (value > 1 ? 1 : value);
        }

        // Component of the cubic bezier with end points 0 and 1 and the given control values.
        private static float Cubic (float c1, float c2, float t) {
            float u = 1 - t;
            return 3 * u * u * t * c1 + 3 * u * t * t * c2 + t * t * t;
        }

        // Finds t where the curve's x equals percent (x is non-decreasing for controls in 0..1),
        // then returns the curve's y there.
        private static float SolveBezier (float cx1, float cy1, float cx2, float cy2, float percent) {
            float low = 0, high = 1;
            for (int n = 0; n < BEZIER_ITERATIONS; n++) {
                float mid = (low + high) * 0.5f;
                if (Cubic(cx1, cx2, mid) < percent)
                    low = mid;
                else
                    high = mid;
            }
            return Cubic(cy1, cy2, (low + high) * 0.5f);
        }
    }
}
