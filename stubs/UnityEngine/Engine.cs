// Stand-in for the Unity engine: the frame loop and the hooks the start program drives (scene builders,
// prefab builders, output). Not part of Unity's API; the game's scripts never call it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public static int frame;
        public static string scene;
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Errors = new List<string>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Func<GameObject>> PrefabBuilders = new Dictionary<string, Func<GameObject>>();
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PrefsPath;
        // Called at the start of each frame with its number, to feed Input.
        public static Action<int> InputFeed;

        internal static string pendingScene;
        static readonly List<GameObject> roots = new List<GameObject>();
        static List<Component> all = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int order, building;
        static bool buildingPrefab;
        static readonly FrameContext context = new FrameContext();

        public static void Log(string s) { Output(frame + " " + s); }
        internal static int NextOrder() { return ++order; }

        public static IEnumerable<GameObject> Roots() { return roots.Where(g => !g.destroyed).ToList(); }
        internal static List<Collider2D> Colliders()
        {
            return all.OfType<Collider2D>().Where(c => c.Live).ToList();
        }

        internal static void Register(GameObject go)
        {
            if (buildingPrefab) go.isPrefab = true; else roots.Add(go);
        }
        internal static void Root(GameObject go) { if (!go.isPrefab && !roots.Contains(go)) roots.Add(go); }
        internal static void Unroot(GameObject go) { roots.Remove(go); }

        internal static void Added(Component c)
        {
            if (c.gameObject.isPrefab) return;
            all.Add(c);
            if (building == 0 && c.gameObject.activeInHierarchy) Awake(c);
        }
        static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is MonoBehaviour m) Call(m, "Awake");
        }
        internal static void AwakeTree(GameObject go)
        {
            if (building > 0 || go.isPrefab) return;
            foreach (Component c in Tree(go).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OrderBy(c => c.order).ToList()) Awake(c);
        }
        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform t in go.transform.children.ToList()) foreach (GameObject g in Tree(t.gameObject)) yield return g;
        }

        // Builds a prefab: its objects are kept out of the scene and their scripts never wake.
        public static GameObject MakePrefab(Func<GameObject> build)
        {
            bool was = buildingPrefab;
            buildingPrefab = true;
            try { return build(); } finally { buildingPrefab = was; }
        }

        // Instantiate: copies the tree and its components, pointing references inside the tree at the copies.
        internal static GameObject CloneTree(GameObject src)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject clone;
            try { clone = Copy(src, null, map, src.name + "(Clone)"); }
            finally { building--; }
            foreach (Component c in map.Values.OfType<Component>())
                foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
            if (clone.activeInHierarchy) AwakeTree(clone);
            return clone;
        }
        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, string name)
        {
            GameObject go = new GameObject(name) { tag = src.tag, layer = src.layer };
            map[src] = go;
            if (parent != null) go.transform.SetParent(parent, false);
            // Only position and scale are copied; Unity's Instantiate also copies rotation.
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            map[src.transform] = go.transform;
            foreach (Component c in src.components) if (!(c is Transform)) { Component n = c.CloneTo(go); map[c] = n; Added(n); }
            foreach (Transform ch in src.transform.children) Copy(ch.gameObject, go.transform, map, ch.gameObject.name);
            if (!src.activeSelf) go.SetActive(false);
            return go;
        }

        internal static void DestroyLater(Object o)
        {
            if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
        }
        static void Kill(GameObject go)
        {
            foreach (GameObject g in Tree(go).ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            go.transform.parent?.children.Remove(go.transform);
            roots.Remove(go);
        }

        // Loads a scene at once: objects not kept by DontDestroyOnLoad go, then the scene's builder runs and its scripts wake.
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject r in roots.ToList()) if (!r.persistent) Kill(r);
            all = all.Where(c => !c.destroyed).ToList();
            touching.Clear();
            scene = name;
            Log("scene " + name);
            if (!Scenes.TryGetValue(name, out Action build)) { Log("scene " + name + " is not built"); return; }
            building++;
            try { build(); } finally { building--; }
            foreach (Component c in all.ToList()) if (c.gameObject.activeInHierarchy) Awake(c);
        }

        // Runs one frame: input, pending async work, Start, triggers, Update, then deferred destroys and scene loads.
        public static void Step()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            frame++;
            InputFeed?.Invoke(frame);
            context.Pump();
            foreach (MonoBehaviour m in all.OfType<MonoBehaviour>().ToList())
                if (!m.started && m.awoken && Runs(m)) { m.started = true; Call(m, "Start"); }
            Triggers();
            foreach (MonoBehaviour m in all.OfType<MonoBehaviour>().ToList())
                if (m.started && Runs(m)) Call(m, "Update");
            context.Pump();
            foreach (Object o in toDestroy.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject?.components.Remove(c); }
            }
            toDestroy.Clear();
            all = all.Where(c => !c.destroyed).ToList();
            if (pendingScene != null) LoadScene(pendingScene);
        }
        static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

        static void Triggers()
        {
            List<Collider2D> cols = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    // Any trigger collider counts here, with no Rigidbody2D needed on either
                    // object, unlike Unity's physics.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (Related(a.transform, b.transform) || Related(b.transform, a.transform)) continue;
                    a.Bounds(out Vector2 amin, out Vector2 amax);
                    b.Bounds(out Vector2 bmin, out Vector2 bmax);
                    // Overlap uses strict comparisons, so boxes that only share an edge, such as
                    // one ending at x = 2 and another starting there, do not touch.
                    if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y) now.Add((a, b));
                }
            foreach (var p in now)
            {
                string msg = touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Tell(p.Item1, p.Item2, msg);
                Tell(p.Item2, p.Item1, msg);
            }
            foreach (var p in touching)
                if (!now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed)
                {
                    Tell(p.Item1, p.Item2, "OnTriggerExit2D");
                    Tell(p.Item2, p.Item1, "OnTriggerExit2D");
                }
            touching.Clear();
            touching.UnionWith(now);
        }
        static bool Related(Transform a, Transform b)
        {
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }
        static void Tell(Collider2D to, Collider2D other, string msg)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, msg, other);
        }

        // A script's exception is reported and the frame goes on, as in the engine.
        static void Call(MonoBehaviour m, string msg, params object[] args)
        {
            try { m.Send(msg, args); }
            catch (Exception e)
            {
                string s = "exception in " + m.GetType().Name + "." + msg + ": " + e.GetType().Name + ": " + e.Message;
                Errors.Add(s + "\n" + e.StackTrace);
                Log(s);
            }
        }

        // Ends the run: prefs are written as the engine does on quit.
        public static void Quit() { PlayerPrefs.Write(); }

        // Forgets everything (for a new run in the same process).
        public static void Reset()
        {
            foreach (GameObject r in roots.ToList()) Kill(r);
            roots.Clear(); all.Clear(); toDestroy.Clear(); touching.Clear(); Errors.Clear();
            Scenes.Clear(); PrefabBuilders.Clear();
            Resources.Clear(); PlayerPrefs.Forget();
            frame = 0; scene = null; pendingScene = null; InputFeed = null;
            Application.platform = RuntimePlatform.WindowsPlayer;
        }

        // A single-threaded context: async continuations run on the frame loop.
        class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) { queue.Enqueue((d, state)); }
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            public void Pump()
            {
                int n = queue.Count;
                while (n-- > 0 && queue.TryDequeue(out var w))
                {
                    try { w.Item1(w.Item2); }
                    catch (Exception e) { Errors.Add(e.ToString()); Log("exception in async work: " + e.Message); }
                }
            }
        }
    }
}
