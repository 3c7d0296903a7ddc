// Stand-in for the Unity engine (UnityEngine): Time, Input, Debug, Application, SystemInfo,
// Gizmos, GUILayout and the Android bridge classes. Own code, called members only.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Engine-facing services kept in static fields. Engine feeds Time and Input at the start and
    /// end of each frame, and logging, URL opening and quitting only write text lines to
    /// Debug.output. Unlike Unity, timeSinceLevelLoad is the same counter as time and never
    /// restarts.
    /// </summary>
    public static class Time
    {
        static float frameDelta = 1f / 60;
        static float scaledTime, unscaledTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : frameDelta * timeScale; } }
        public static float time { get { return scaledTime; } }
        public static float timeSinceLevelLoad { get { return scaledTime; } }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get { return Engine.frameCount; } }
        internal static void BeginFrame(float dt)
        {
            frameDelta = dt;
            scaledTime += dt * timeScale;
            unscaledTime += dt;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        /// <summary>Player only: a key goes down (held from this frame on) or up.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }
        /// <summary>Player only: the touches of the next frame.</summary>
        public static void SetTouches(params Touch[] touches) { current = touches; }
        internal static void EndFrame()
        {
            down.Clear();
        }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the player's output by default.</summary>
        public static TextWriter output = Console.Out;
        public static void Log(object message) { output.WriteLine("[Log] " + message); }
        public static void LogError(object message) { output.WriteLine("[Error] " + message); }
        public static void LogException(Exception e) { output.WriteLine("[Exception] " + e); }
        /// <summary>
        /// This stub draws nothing, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        /// <summary>Set when the game asked to quit; the player then stops.</summary>
        public static bool quitRequested;
        static string dataPath;
        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; }
        }
        /// <summary>A real folder; the player points it elsewhere with its data option.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) dataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }
        /// <summary>
        /// Only writes a line here, unlike Unity, which opens the address in a browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.output.WriteLine("[OpenURL] " + url); }
        public static void Quit() { quitRequested = true; Debug.output.WriteLine("[Quit]"); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the machine name here, unlike Unity's identifier for the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public static class GUILayout
    {
        public static void Label(string text, params object[] options) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) { AndroidActivity.Call(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)AndroidActivity.Call(methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName) where T : class
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return new AndroidJavaObject() as T;
            throw new InvalidOperationException("No Java class " + className + "." + fieldName + " in the stand-in");
        }
    }
}
