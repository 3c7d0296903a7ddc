// Stand-in for the Spine runtime (esotericsoftware) pieces that src/Spine/*.cs use; own code, called members only.
using System;

namespace Spine {
    public class Animation {
        /// <summary>
        /// Key search used by the timelines. values holds keys of step floats each, with the key
        /// time first. Returns the array offset (a multiple of step) of the first key whose time is
        /// greater than target, or the offset just past the last key when none is. Key times must be ascending.
        /// With times 0, 0.5, 1 (step 2) and target 0.75 the answer is 4, the key at 1.
        /// </summary>
        public static int binarySearch (float[] values, float target, int step) {
            if (values == null) throw new ArgumentNullException("values");
            if (step <= 0) throw new ArgumentOutOfRangeException("step");
            int low = 0, high = values.Length / step; // keys still in question: [low, high)
            while (low < high) {
                int mid = (low + high) >> 1;
                if (values[mid * step] > target)
                    high = mid;
                else
                    low = mid + 1;
            }
            return low * step;
        }
    }
}
