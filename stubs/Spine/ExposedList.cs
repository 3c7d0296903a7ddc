// Stand-in for the Spine runtime (esotericsoftware) pieces that src/Spine/*.cs use; own code, called members only.
using System;

namespace Spine {
    /// <summary>
    /// A growable list whose backing array is public, so timelines can index Items directly.
    /// Only the first Count slots of Items hold entries.
    /// </summary>
    public class ExposedList<T> {
        public T[] Items;
        public int Count;

        public ExposedList () : this(4) {
        }

        public ExposedList (int capacity) {
            if (capacity < 0) throw new ArgumentOutOfRangeException("capacity");
            Items = new T[capacity];
        }

        public void Add (T item) {
            if (Count == Items.Length) Array.Resize(ref Items, Items.Length == 0 ? 4 : Items.Length * 2);
            Items[Count++] = item;
        }

        public void Clear () {
            Array.Clear(Items, 0, Count);
            Count = 0;
        }
    }
}
