// Stand-in for the Unity engine: Resources (files under the Resources folder plus the prefabs the start program registers) and PlayerPrefs (kept in a file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class ResourceRequest
    {
        public Object asset { get; internal set; }
        public bool isDone { get { return true; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            path = path.TrimEnd('/');
            if (cache.TryGetValue(path, out Object o)) return o;
            if (Engine.PrefabBuilders.TryGetValue(path, out Func<GameObject> build)) o = Engine.MakePrefab(build);
            else
            {
                string f = Path.Combine(Engine.ResourcesRoot, path);
                if (File.Exists(f + ".png")) o = new Sprite { name = Path.GetFileName(path) };
                else if (File.Exists(f + ".csv")) o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f + ".csv") };
                else if (File.Exists(f + ".txt")) o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f + ".txt") };
            }
            if (o != null) cache[path] = o;
            return o;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        // A folder gives every asset under it; a sprite sheet is a folder of its sprites.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = path.TrimEnd('/');
            string dir = Path.Combine(Engine.ResourcesRoot, path);
            List<T> found = new List<T>();
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories).OrderBy(s => s, StringComparer.Ordinal))
                {
                    string rel = Path.GetRelativePath(Engine.ResourcesRoot, f);
                    rel = Path.ChangeExtension(rel, null).Replace(Path.DirectorySeparatorChar, '/');
                    if (Load(rel) is T t) found.Add(t);
                }
            }
            else if (Load(path) is T one) found.Add(one);
            return found.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }

        internal static void Clear() { cache.Clear(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (Engine.PrefsPath != null && File.Exists(Engine.PrefsPath))
                    foreach (string line in File.ReadAllLines(Engine.PrefsPath))
                    {
                        int t = line.IndexOf('\t');
                        if (t > 0) values[line.Substring(0, t)] = line.Substring(t + 1);
                    }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int def = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : def;
        }
        public static void SetInt(string key, int v) { Values[key] = v.ToString(CultureInfo.InvariantCulture); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void Save()
        {
            Write();
            Engine.Log("PlayerPrefs.Save");
        }

        // Writes the keys to the prefs file (also done when the program ends, as the engine does on quit).
        internal static void Write()
        {
            if (values == null || Engine.PrefsPath == null) return;
            File.WriteAllLines(Engine.PrefsPath, values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "\t" + p.Value));
        }
        internal static void Forget() { values = null; }
    }
}
