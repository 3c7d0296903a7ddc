// Stand-in for the Unity engine (UnityEngine): the player loop. Not a Unity class: the player
// (example/) and the tests use Engine to step frames and feed input. It sends the messages in
// Unity's order: Awake/OnEnable on creation or activation, Start before the first Update,
// FixedUpdate at a fixed step with the trigger messages, Update, coroutines and Invokes,
// LateUpdate, end of frame, then the deferred Destroy (OnDisable, OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Steps the scene by reflection: message methods are looked up by name through the base types,
    /// and each lookup is cached per type and name. A version counter, raised on each scene change,
    /// lets the cached list of active components be rebuilt only when it is stale. Coroutines and
    /// Invokes live in lists of their own that are scanned at fixed points of each step, and
    /// destroys wait in a queue until the step ends.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static readonly List<Action> later = new List<Action>();
        static float fixedAccumulator;
        static List<Component> active = new List<Component>();
        static int activeVersion = -1;
        /// <summary>Counts changes to the scene's objects and their active or enabled state.</summary>
        internal static int version;

        /// <summary>Runs an action on the next frame, after that frame's Start calls.</summary>
        internal static void NextFrame(Action a) { later.Add(a); }
        internal static bool inFixedStep;

        /// <summary>Frames stepped so far.</summary>
        public static int frameCount { get; private set; }

        internal static void Register(GameObject go) { objects.Add(go); version++; }
        internal static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
        }
        /// <summary>Every live object of the scene, active or not.</summary>
        public static List<GameObject> AllObjects() { return new List<GameObject>(Objects()); }

        internal static bool IsEngineType(Type t)
        {
            return t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("Spine"));
        }

        // ---- messages ----
        internal static MethodInfo Method(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name) { m = mi; break; }
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message method if the component has it; an exception is logged and play goes on.</summary>
        internal static object Call(object target, string name, object[] args)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] a = ps.Length == 0 ? null : (args ?? new object[ps.Length]);
                if (a != null && a.Length != ps.Length) Array.Resize(ref a, ps.Length);
                return m.Invoke(target, a);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Brings every component under go in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go == null || go.isAsset) return;
            version++;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (active && !c.awoken)
                {
                    c.awoken = true;
                    if (c is MonoBehaviour) Call(c, "Awake", null);
                }
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                bool on = active && b._enabled && c.awoken;
                if (on && !c.enableSent)
                {
                    c.enableSent = true;
                    if (c is MonoBehaviour) Call(c, "OnEnable", null);
                }
                else if (!on && c.enableSent)
                {
                    c.enableSent = false;
                    if (c is MonoBehaviour) Call(c, "OnDisable", null);
                    if (!active) StopCoroutines((MonoBehaviour)(c as MonoBehaviour));
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in ActiveComponents())
                if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c)._enabled) list.Add((MonoBehaviour)c);
            return list;
        }

        /// <summary>The components of every active object, kept until the scene changes.</summary>
        internal static List<Component> ActiveComponents()
        {
            if (activeVersion == version) return active;
            active = new List<Component>();
            foreach (GameObject go in objects)
                if (go.transform.parent_ == null && go.activeSelf && !go.destroyed) CollectActive(go);
            activeVersion = version;
            return active;
        }

        static void CollectActive(GameObject go)
        {
            active.AddRange(go.components);
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf && !child.destroyed) CollectActive(child.gameObject);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.destroyed || !b.isActiveAndEnabled) continue;
                if (!b.started) { b.started = true; Call(b, "Start", null); }
                Call(b, message, null);
            }
        }

        // ---- the frame ----
        /// <summary>Runs one frame of dt seconds of unscaled game time.</summary>
        public static void Step(float dt)
        {
            frameCount++;
            Time.BeginFrame(dt);
            for (int pass = 0; pass < 4; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in Live())
                    if (!b.started && b.isActiveAndEnabled) { b.started = true; any = true; Call(b, "Start", null); }
                if (!any) break;
            }
            List<Action> due = new List<Action>(later);
            later.Clear();
            foreach (Action a in due)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
            fixedAccumulator += dt * Time.timeScale;
            // Nothing caps the fixed steps per frame here, unlike Unity, where
            // Time.maximumDeltaTime limits them. With dt 0.1, timeScale 1 and the 0.02 step,
            // FixedUpdate therefore runs five times in one frame.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics2D.Step();
                inFixedStep = false;
            }
            Broadcast("Update");
            foreach (Component c in ActiveComponents().ToArray())
                if (c is Animator && !c.destroyed && ((Animator)c).enabled) ((Animator)c).Advance(Time.deltaTime);
            RunInvokes();
            RunRoutines(false);
            Broadcast("LateUpdate");
            RunRoutines(true);
            Input.EndFrame();
            FlushDestroy();
        }

        // ---- destroy ----
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Objects other than game objects and components are marked destroyed at once here,
            // while Unity delays every destruction until after the frame's update loop.
            if (!(obj is GameObject) && !(obj is Component)) { obj.destroyed = true; return; }
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void FlushDestroy()
        {
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (o.destroyed) continue;
                version++;
                if (o is GameObject) DestroyTree((GameObject)o, true);
                else DestroyComponent((Component)o);
            }
        }

        static void DestroyTree(GameObject go, bool top)
        {
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, false);
            if (top && go.transform.parent_ != null) go.transform.parent_.children.RemoveAll(t => ReferenceEquals(t, go.transform));
            go.destroyed = true;
            objects.RemoveAll(o => ReferenceEquals(o, go));
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour)
            {
                if (c.enableSent) { c.enableSent = false; Call(c, "OnDisable", null); }
                if (c.awoken) Call(c, "OnDestroy", null);
                StopCoroutines((MonoBehaviour)c);
                CancelInvoke((MonoBehaviour)c, null);
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
        }

        // ---- coroutines ----
        class Routine
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float waitUntil = -1;
            public bool endOfFrame;
            public Coroutine waitFor;
            public bool done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            if (e == null) throw new ArgumentNullException("routine");
            Routine r = new Routine { owner = owner, handle = new Coroutine() };
            r.stack.Push(e);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                r.handle.done = true;
                return r.handle;
            }
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner == null) return;
            foreach (Routine r in routines) if (r.owner == owner) { r.done = true; r.handle.done = true; }
        }

        static void Advance(Routine r)
        {
            r.waitUntil = -1;
            r.endOfFrame = false;
            r.waitFor = null;
            while (!r.done && r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; r.stack.Clear(); }
                if (!more) { if (r.stack.Count > 0) r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) r.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForEndOfFrame) r.endOfFrame = true;
                else if (y is Coroutine) r.waitFor = (Coroutine)y;
                return;
            }
            r.done = true;
            r.handle.done = true;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || r.endOfFrame != endOfFrame) continue;
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) { r.done = true; r.handle.done = true; continue; }
                if (r.waitUntil >= 0 && Time.time < r.waitUntil) continue;
                if (r.waitFor != null && !r.waitFor.done) continue;
                Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        // ---- Invoke ----
        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeCall i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.at) continue;
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method, null);
            }
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal bool done; }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
