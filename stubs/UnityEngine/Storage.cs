// Stand-in for Unity's PlayerPrefs (a file under persistentDataPath, written on Save), Resources
// (files under the copied Resources folder and the prefabs and atlases the host registers) and
// WWW (local files only; it loads at once).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        /// <summary>
        /// LoadScene calls this, so values set but not saved are lost when a scene loads, while
        /// Unity keeps them in memory for the life of the process.
        /// </summary>
        internal static void Reload() { values = null; }
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('|');
                        if (p.Length != 3) continue;
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        values[key] = p[0] == "i" ? int.Parse(v) : (object)v;
                    }
                return values;
            }
        }

        public static void Save()
        {
            if (values == null) return;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(kv =>
                (kv.Value is int ? "i" : "s") + "|" + Uri.EscapeDataString(kv.Key) + "|" + Uri.EscapeDataString(kv.Value.ToString())));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        internal static IEnumerable<string> Keys { get { return Values.Keys; } }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
    }

    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".png", ".wav", ".csv", ".txt" };

        /// <summary>A prefab or atlas of the scene, under the path the scripts load it by; it never wakes.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) { go.isPrefab = true; Engine.roots.Remove(go); }
            registered[path] = asset;
        }
        internal static void Clear() { registered.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset))
                return type.IsInstanceOfType(asset) ? asset : (asset as GameObject)?.GetComponent(type);
            string file = extensions.Select(e => Path.Combine(root, path + e)).FirstOrDefault(File.Exists);
            return file == null ? null : LoadFile(file, type);
        }
        public static T[] LoadAll<T>(string folder) where T : Object
        {
            string dir = Path.Combine(root, folder);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Where(f => extensions.Contains(Path.GetExtension(f))).Select(f => LoadFile(f, typeof(T))).OfType<T>().ToArray();
        }
        /// <summary>
        /// Gives a Font whatever type is asked.
        /// </summary>
        public static Object GetBuiltinResource(Type type, string path) { return Cached("builtin:" + path, () => new Font { name = Path.GetFileNameWithoutExtension(path) }); }
        /// <summary>
        /// Frees nothing; loaded assets stay cached.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static Object LoadFile(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".png":
                    Texture2D tex = (Texture2D)Cached(file, () => Texture2D.FromPNG(File.ReadAllBytes(file), name));
                    if (type == typeof(Sprite)) return Cached(file + ":sprite", () => new Sprite { name = name, texture = tex });
                    return tex;
                case ".wav": return Cached(file, () => new AudioClip { name = name });
                default: return Cached(file, () => new TextAsset { name = name, text = File.ReadAllText(file) });
            }
        }
        static Object Cached(string key, Func<Object> make)
        {
            if (!loaded.TryGetValue(key, out Object o)) loaded[key] = o = make();
            return o;
        }
    }

    public class WWW
    {
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        /// <summary>
        /// The constructor reads the file at once and only local paths work, so isDone is always
        /// true; Unity downloads asynchronously and also fetches web addresses.
        /// </summary>
        public bool isDone { get { return true; } }
        public Texture2D texture { get { return bytes == null ? null : Texture2D.FromPNG(bytes, "www"); } }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }
    }
}
