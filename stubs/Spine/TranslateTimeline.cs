// Stand-in for the Spine runtime (esotericsoftware) pieces that src/Spine/*.cs use; own code, called members only.
namespace Spine {
    /// <summary>
    /// Keys a bone's position. Each key takes three floats: time, x, y. The values are added to
    /// the bone's setup position. ScaleTimeline reuses this layout.
    /// </summary>
    public class TranslateTimeline : CurveTimeline {
        public const int ENTRIES = 3;
        protected const int PREV_TIME = -3, PREV_X = -2, PREV_Y = -1;
        protected const int X = 1, Y = 2;

        internal int boneIndex;
        internal float[] frames; // time, x, y, ...

        public TranslateTimeline (int frameCount) : base(frameCount) {
            frames = new float[frameCount * ENTRIES];
        }

        public int BoneIndex {
            get { return boneIndex; }
            set { boneIndex = value; }
        }

        public float[] Frames {
            get { return frames; }
            set { frames = value; }
        }

        public void SetFrame (int frameIndex, float time, float x, float y) {
            frameIndex *= ENTRIES;
            frames[frameIndex] = time;
            frames[frameIndex + X] = x;
            frames[frameIndex + Y] = y;
        }

        public override void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> firedEvents, float alpha) {
            float[] frames = this.frames;
            if (time < frames[0]) return; // Before the first key nothing is applied.

            Bone bone = skeleton.bones.Items[boneIndex];
            float x, y;
            if (time >= frames[frames.Length - ENTRIES]) { // At or after the last key it holds.
                x = frames[frames.Length + PREV_X];
                y = frames[frames.Length + PREV_Y];
            } else {
                int frame = Animation.binarySearch(frames, time, ENTRIES);
                float prevX = frames[frame + PREV_X];
                float prevY = frames[frame + PREV_Y];
                float frameTime = frames[frame];
                float prevTime = frames[frame + PREV_TIME];
                float percent = (time - prevTime) / (frameTime - prevTime);
                percent = GetCurvePercent(frame / ENTRIES - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));
                x = prevX + (frames[frame + X] - prevX) * percent;
                y = prevY + (frames[frame + Y] - prevY) * percent;
            }
            bone.x += (bone.data.x + x - bone.x) * alpha;
            bone.y += (bone.data.y + y - bone.y) * alpha;
        }
    }
}
