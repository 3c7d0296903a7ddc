/*
 * Animates one bone's rotation from keyframes stored as time and angle pairs. Apply finds the keys
 * around the requested time and eases between them with the curve inherited from CurveTimeline. It
 * then blends the bone toward the keyed angle, offset by the bone's setup rotation and weighted by
 * alpha. Angle differences are wrapped into the range -180 to 180, so bones turn the short way.
 */
namespace Spine {
    public class RotateTimeline : CurveTimeline {
        protected const int PREV_FRAME_TIME = -2;
        protected const int FRAME_VALUE = 1;

        internal int boneIndex;
        internal float[] frames;

        public RotateTimeline(int frameCount) : base(frameCount) {
            // Two floats per frame, so index 2n holds the time of frame n and 2n+1 its angle.
            frames = new float[frameCount << 1];
        }

        public int BoneIndex {
            get { return boneIndex; }
            set { boneIndex = value; }
        }

        public float[] Frames {
            get { return frames; }
            set { frames = value; }
        } // time, angle, ...

        public void SetFrame (int frameIndex, float time, float angle) {
            frameIndex <<= 1;
            frames[frameIndex] = time;
            frames[frameIndex + FRAME_VALUE] = angle;
        }

        public override void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
            float[] frames = this.frames;
            if (time < frames[0]) return; // Time is before first frame.

            Bone bone = skeleton.bones.Items[boneIndex];

            if (time >= frames[frames.Length - 2]) { // Time is after last frame.
                // Example: setup 0, last key 350 and current rotation 10 give 340, which wraps to
                // -20, so with alpha 1 the bone goes to -10 instead of turning forward 340.
                float amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
                while (amount > 180) amount -= 360;
                while (amount < -180) amount += 360;
                bone.rotation += amount * alpha;
                return;
            }

            // Interpolate between the last frame and the current frame.
            int frameIndex = Animation.binarySearch(frames, time, 2);
            float prevRotation = frames[frameIndex - 1];
            float frameTime = frames[frameIndex];
            // frameIndex is used as the time slot of the key after time: with the previous key at
            // 1, the next at 2 and time 1.25, percent becomes 0.25.
            float percent = 1 - (time - frameTime) / (frames[frameIndex + PREV_FRAME_TIME] - frameTime);
            // The curve index is the earlier key's frame number, so frameIndex 4 maps to curve 1.
            percent = GetCurvePercent((frameIndex >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

            // Wrapping the key-to-key delta makes a move from 350 to 10 pass through 360 as +20
            // instead of -340.
            float amount2 = frames[frameIndex + FRAME_VALUE] - prevRotation;
            while (amount2 > 180) amount2 -= 360;
            while (amount2 < -180) amount2 += 360;
            amount2 = bone.data.rotation + (prevRotation + amount2 * percent) - bone.rotation;
            while (amount2 > 180) amount2 -= 360;
            while (amount2 < -180) amount2 += 360;
            bone.rotation += amount2 * alpha;
        }
    }
}
