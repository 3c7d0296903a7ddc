// Stand-in for the Spine runtime (esotericsoftware) pieces that src/Spine/*.cs use; own code, called members only.
using System;

namespace Spine {
    /// <summary>
    /// Setup (rest) pose of one bone. Timelines read it to turn key values into bone values.
    /// </summary>
    public class BoneData {
        internal string name;
        internal float x, y, rotation;
        internal float scaleX = 1, scaleY = 1;

        public BoneData (string name) {
            if (name == null) throw new ArgumentNullException("name");
            this.name = name;
        }

        public string Name { get { return name; } }
        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        /// <summary>Setup rotation in degrees.</summary>
        public float Rotation { get { return rotation; } set { rotation = value; } }
        public float ScaleX { get { return scaleX; } set { scaleX = value; } }
        public float ScaleY { get { return scaleY; } set { scaleY = value; } }
    }

    /// <summary>
    /// Posed state of one bone. Timelines write rotation, scale and position here.
    /// </summary>
    public class Bone {
        internal BoneData data;
        internal float x, y, rotation, scaleX, scaleY;

        /// <summary>Creates the bone in its setup pose.</summary>
        public Bone (BoneData data) {
            if (data == null) throw new ArgumentNullException("data");
            this.data = data;
            SetToSetupPose();
        }

        public BoneData Data { get { return data; } }
        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        /// <summary>Current rotation in degrees.</summary>
        public float Rotation { get { return rotation; } set { rotation = value; } }
        public float ScaleX { get { return scaleX; } set { scaleX = value; } }
        public float ScaleY { get { return scaleY; } set { scaleY = value; } }

        public void SetToSetupPose () {
            x = data.x;
            y = data.y;
            rotation = data.rotation;
            scaleX = data.scaleX;
            scaleY = data.scaleY;
        }
    }

    /// <summary>
    /// Holds the bones that timelines address by index (a timeline's boneIndex is an index into
    /// bones.Items).
    /// </summary>
    public class Skeleton {
        internal ExposedList<Bone> bones = new ExposedList<Bone>();

        public ExposedList<Bone> Bones { get { return bones; } }
    }

    /// <summary>
    /// An event a timeline may fire; the rotate and scale timelines never fire any.
    /// </summary>
    public class Event {
        public Event (float time, string name) {
            Time = time;
            Name = name;
        }

        public float Time { get; private set; }
        public string Name { get; private set; }
    }
}
