// Stand-in for the Unity engine (UnityEngine): plain stand-ins for the renderer, camera, audio,
// animation and particles, and the 2D physics the game queries: Physics2D.Raycast against boxes
// and trigger messages between overlapping boxes. Own code, called members only.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Physics2D raycasts and trigger pairing test axis-aligned boxes built from each
    /// BoxCollider2D's scaled size and moved offset, so a box does not turn when its object
    /// rotates, unlike Unity, which rotates the collider shape with the transform.
    /// </summary>
    public class Sprite : Object { }
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] Material own;
        /// <summary>This renderer's own material, made on first use as Unity does.</summary>
        public Material material
        {
            get
            {
                if (own == null)
                {
                    // The copy takes the shared material's name as it stands and carries over only
                    // its color, unlike Unity, which duplicates the whole material and appends "
                    // (Instance)" to the name.
                    own = new Material { name = sharedMaterial == null ? "Default" : sharedMaterial.name };
                    if (sharedMaterial != null) own.color = sharedMaterial.color;
                }
                return own;
            }
            set { own = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        static Camera found;
        static int foundVersion = -1;

        /// <summary>The first enabled camera of an active object tagged MainCamera, looked up again when the scene changes.</summary>
        public static Camera main
        {
            get
            {
                if (foundVersion == Engine.version && found != null) return found;
                found = null;
                foreach (Component c in Engine.ActiveComponents())
                    if (c is Camera && !c.destroyed && ((Camera)c).enabled && c.gameObject.tag == "MainCamera") { found = (Camera)c; break; }
                foundVersion = Engine.version;
                return found;
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Plays nothing; records what it was told to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;
        public AudioRolloffMode rolloffMode;
        /// <summary>The clip most recently played by any source, and by any looping source.</summary>
        public static AudioClip lastPlayed, lastLooped;
        AudioClip playing;
        /// <summary>Assigning another clip stops the one playing, as in Unity.</summary>
        public bool isPlaying { get { return playing != null && playing == clip; } }
        /// <summary>
        /// Play only records the clip and never ends it, so isPlaying stays true after a
        /// non-looping clip would have finished, unlike Unity, where it turns false once that clip
        /// has played through.
        /// </summary>
        public void Play()
        {
            if (clip == null) return;
            playing = clip;
            if (loop) lastLooped = clip; else lastPlayed = clip;
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime;
        public bool IsName(string n) { return name == n; }
    }

    /// <summary>
    /// The current state per layer. States come from the prefab ("state = layer name length
    /// [endEvent]"); the first of a layer is its default. A state with an end event sends that
    /// message to the object when its length has played.
    /// </summary>
    public class Animator : Behaviour, IPrefabFields
    {
        [Serializable]
        public class State
        {
            public int layer;
            public string name;
            public float length = 1;
            public string endEvent;
        }
        public List<State> states = new List<State>();
        public float speed = 1;
        readonly Dictionary<int, string> current = new Dictionary<int, string>();
        readonly Dictionary<int, float> elapsed = new Dictionary<int, float>();

        bool IPrefabFields.SetPrefabField(string field, string value)
        {
            if (field != "state") return false;
            string[] p = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            states.Add(new State { layer = int.Parse(p[0]), name = p[1], length = float.Parse(p[2], CultureInfo.InvariantCulture), endEvent = p.Length > 3 ? p[3] : null });
            return true;
        }

        State Find(int layer, string name)
        {
            foreach (State s in states)
                if ((layer < 0 || s.layer == layer) && (name == null ? current.ContainsKey(s.layer) == false : s.name == name)) return s;
            return null;
        }

        void EnsureDefaults()
        {
            foreach (State s in states)
                if (!current.ContainsKey(s.layer)) { current[s.layer] = s.name; elapsed[s.layer] = 0; }
        }

        public void Play(string stateName) { Play(stateName, -1, 0); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            EnsureDefaults();
            State s = Find(layer, stateName);
            int l = s != null ? s.layer : Math.Max(layer, 0);
            current[l] = stateName;
            elapsed[l] = (s != null ? s.length : 0) * normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            EnsureDefaults();
            string name;
            current.TryGetValue(layer, out name);
            State s = name == null ? null : Find(layer, name);
            float t;
            elapsed.TryGetValue(layer, out t);
            return new AnimatorStateInfo { name = name, normalizedTime = s == null || s.length <= 0 ? 1 : t / s.length };
        }

        internal void Advance(float dt)
        {
            EnsureDefaults();
            foreach (int layer in new List<int>(current.Keys))
            {
                State s = Find(layer, current[layer]);
                float before = elapsed[layer];
                elapsed[layer] = before + dt * speed;
                if (s != null && s.endEvent != null && before < s.length && elapsed[layer] >= s.length)
                    gameObject.SendMessage(s.endEvent);
            }
        }
    }

    /// <summary>Legacy animation: plays nothing.</summary>
    public class Animation : Behaviour
    {
        /// <summary>
        /// Always returns true, even with no clip to play, unlike Unity, which returns false when
        /// the animation cannot be played.
        /// </summary>
        public bool Play() { return true; }
    }

    public class ParticleSystem : Component
    {
        public struct EmitParams { public void ResetPosition() { } }
        public int particleCount { get; private set; }
        public void Clear() { particleCount = 0; }
        /// <summary>
        /// Emitted particles never expire and emitParams is ignored, so particleCount only grows
        /// until Clear, unlike Unity, where particles die after their lifetime.
        /// </summary>
        public void Emit(EmitParams emitParams, int count) { particleCount += count; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Rect2 Bounds() { return new Rect2(); }
    }

    internal struct Rect2
    {
        public float xMin, yMin, xMax, yMax;
        public bool Overlaps(Rect2 o) { return xMin < o.xMax && o.xMin < xMax && yMin < o.yMax && o.yMin < yMax; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Rect2 Bounds()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.TransformPoint(offset);
            float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            return new Rect2 { xMin = c.x - hx, xMax = c.x + hx, yMin = c.y - hy, yMax = c.y + hy };
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        static List<Collider2D> colliders = new List<Collider2D>();
        static int collidersVersion = -1;
        static readonly Dictionary<Type, bool> listens = new Dictionary<Type, bool>();

        static List<Collider2D> Colliders()
        {
            if (collidersVersion == Engine.version) return colliders;
            colliders = new List<Collider2D>();
            foreach (Component c in Engine.ActiveComponents())
                if (c is Collider2D && !c.destroyed && ((Collider2D)c).enabled) colliders.Add((Collider2D)c);
            collidersVersion = Engine.version;
            return colliders;
        }

        /// <summary>The nearest box of a layer in the mask that the ray meets; a ray starting inside a box hits it.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Rect2 r = c.Bounds();
                float tMin = 0, tMax = distance;
                if (!Slab(origin.x, d.x, r.xMin, r.xMax, ref tMin, ref tMax) || !Slab(origin.y, d.y, r.yMin, r.yMax, ref tMin, ref tMax)) continue;
                if (best.collider == null || tMin < best.distance)
                    best = new RaycastHit2D { collider = c, distance = tMin, point = origin + d * tMin };
            }
            return best;
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // The mask here is ~0 and so includes every layer, unlike Unity, whose default mask
            // leaves out the Ignore Raycast layer.
            return Raycast(origin, direction, distance, ~0);
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            tMin = Math.Max(tMin, t1);
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }

        static bool Listens(GameObject go)
        {
            foreach (Component c in go.components)
            {
                bool yes;
                Type t = c.GetType();
                if (!listens.TryGetValue(t, out yes))
                    listens[t] = yes = Engine.Method(t, "OnTriggerEnter2D") != null || Engine.Method(t, "OnTriggerStay2D") != null
                        || Engine.Method(t, "OnTriggerExit2D") != null;
                if (yes) return true;
            }
            return false;
        }

        /// <summary>One physics step: trigger enter, stay and exit between a trigger box and another box.</summary>
        internal static void Step()
        {
            List<Collider2D> all = new List<Collider2D>(Colliders());
            Rect2[] bounds = all.ConvertAll(c => c.Bounds()).ToArray();
            var now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
            {
                Collider2D a = all[i];
                if (!Listens(a.gameObject)) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    Collider2D b = all[j];
                    // Two overlapping boxes on different objects pair up whenever either one is a
                    // trigger, with no Rigidbody2D needed, unlike Unity, which sends trigger
                    // messages only when one of the two has a Rigidbody2D. Pairs of boxes that are
                    // not triggers get no collision messages.
                    if (i == j || !(a.isTrigger || b.isTrigger) || !bounds[i].Overlaps(bounds[j]) || ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? Tuple.Create(a, b) : Tuple.Create(b, a);
                    now.Add(key);
                }
            }
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching)
                if (!now.Contains(pair)) Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Send(Tuple<Collider2D, Collider2D> pair, string message)
        {
            if (pair.Item1 == null || pair.Item2 == null) return;
            pair.Item1.gameObject.SendMessage(message, pair.Item2);
            if (pair.Item2 != null && pair.Item1 != null) pair.Item2.gameObject.SendMessage(message, pair.Item1);
        }
    }
}
