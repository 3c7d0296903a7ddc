/*
 * Animates a bone's scale from frames stored as time, x, y triples in the array inherited from
 * TranslateTimeline. Keyed values multiply the bone's setup scale, and the result is blended into
 * the current scale by alpha.
 */
namespace Spine {
    public class ScaleTimeline : TranslateTimeline {
        public ScaleTimeline(int frameCount) : base(frameCount) {
        }

        public override void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
            float[] frames = this.frames;
            if (time < frames[0]) return; // Time is before first frame.

            Bone bone = skeleton.bones.Items[boneIndex];
            if (time >= frames[frames.Length - 3]) { // Time is after last frame.
                // Example: current scaleX 1, setup 2 and last key 1.5 give a target of 3; with
                // alpha 0.5 the bone moves to 2.
                bone.scaleX += (bone.data.scaleX * frames[frames.Length - 2] - bone.scaleX) * alpha;
                bone.scaleY += (bone.data.scaleY * frames[frames.Length - 1] - bone.scaleY) * alpha;
                return;
            }

            // Interpolate between the last frame and the current frame.
            int frameIndex = Animation.binarySearch(frames, time, 3);
            float prevX = frames[frameIndex - 2];
            float prevY = frames[frameIndex - 1];
            float frameTime = frames[frameIndex];
            float percent = 1 - (time - frameTime) / (frames[frameIndex - 3] - frameTime);
            // The stride is three floats, so dividing by three and subtracting one gives the
            // earlier key's frame number as the curve index.
            percent = GetCurvePercent(frameIndex / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

            bone.scaleX += (bone.data.scaleX * (prevX + (frames[frameIndex + 1] - prevX) * percent) - bone.scaleX) * alpha;
            bone.scaleY += (bone.data.scaleY * (prevY + (frames[frameIndex + 2] - prevY) * percent) - bone.scaleY) * alpha;
        }
    }
}
