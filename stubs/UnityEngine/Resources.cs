// Stand-in for the Unity engine (UnityEngine): Resources, read from the Resources/ folder beside
// the program, as Unity reads Assets/Resources. Text files load as TextAsset (name without
// extension); .prefab files load as GameObject assets through PrefabLoader. Own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }

    public static class Resources
    {
        /// <summary>The folder that Resources reads; Resources/ beside the program by default.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                Object asset = LoadFile(file, type);
                if (asset != null) return asset;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            List<T> list = new List<T>();
            if (!Directory.Exists(dir)) return list.ToArray();
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                T asset = LoadFile(file, typeof(T)) as T;
                if (asset != null) list.Add(asset);
            }
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }

        static Object LoadFile(string file, Type type)
        {
            bool prefab = file.EndsWith(".prefab", StringComparison.Ordinal);
            Type made = prefab ? typeof(GameObject) : type == typeof(AudioClip) || type == typeof(Sprite) ? type : typeof(TextAsset);
            if (!type.IsAssignableFrom(made)) return null;
            Object asset;
            if (cache.TryGetValue(file + "|" + made.Name, out asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            if (prefab) asset = PrefabLoader.Load(File.ReadAllText(file), name);
            else if (made == typeof(TextAsset)) asset = new TextAsset { name = name, text = File.ReadAllText(file) };
            else { asset = (Object)Activator.CreateInstance(made); asset.name = name; }
            cache[file + "|" + made.Name] = asset;
            return asset;
        }
    }
}
