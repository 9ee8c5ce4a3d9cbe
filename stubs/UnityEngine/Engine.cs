// Stand-in for the Unity engine's player loop: the host's levers (Engine.Frame/Reset/...) and message dispatch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal class Inv { public MonoBehaviour b; public string name; public float at, rate; }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behs = new List<MonoBehaviour>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Queue<float> randoms = new Queue<float>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static int frame;
        internal static string sceneName = "";
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static event Action<float> Ticked;
        public static event Action Cleared;

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            down = pressed;
            pressed = new HashSet<KeyCode>();
            foreach (var b in behs.ToArray())
                if (!b.started && b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var i in invokes.ToArray())
            {
                if (i.b.destroyed) { invokes.Remove(i); continue; }
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.at += Math.Max(i.rate, 1e-4f);
                Call(i.b, i.name);
            }
            foreach (var b in behs.ToArray())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var c in routines.ToArray())
            {
                if (c.done || c.frame >= frame) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !Step(c)) { c.done = true; routines.Remove(c); }
            }
            down.Clear();
            Ticked?.Invoke(seconds);
        }

        public static void Reset()
        {
            foreach (var g in scene.ToArray()) Object.Kill(g, false);
            foreach (var o in resources.Values) Object.Kill(o, false);
            scene.Clear();
            behs.Clear();
            invokes.Clear();
            routines.Clear();
            resources.Clear();
            randoms.Clear();
            pressed.Clear();
            down.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            sceneName = "";
            Cleared?.Invoke();
        }

        public static void AddResource(string path, Object obj)
        {
            if (obj is GameObject g) MakeAsset(g);
            resources[path] = obj;
        }

        public static void PressKey(KeyCode key) { pressed.Add(key); }

        public static void QueueRandom(params float[] fractions) { foreach (var f in fractions) randoms.Enqueue(f); }

        internal static void MakeAsset(GameObject g)
        {
            g.asset = true;
            scene.Remove(g);
            foreach (var b in g.comps.OfType<MonoBehaviour>())
            {
                behs.Remove(b);
                invokes.RemoveAll(i => i.b == b);
                routines.RemoveAll(c => c.owner == b);
            }
            foreach (var c in g.transform.children) MakeAsset(c.gameObject);
        }

        // Awake (first time) then OnEnable, for one behaviour or a whole active hierarchy.
        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && !b.live && b.gameObject.activeInHierarchy) { b.live = true; Call(b, "OnEnable"); }
        }

        internal static void Sleep(MonoBehaviour b)
        {
            if (b.live) { b.live = false; Call(b, "OnDisable"); }
        }

        // The object's activeInHierarchy changed to `on`: run messages on it and its active children.
        internal static void Toggle(GameObject g, bool on)
        {
            foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray())
            {
                if (on && !g.activeInHierarchy) return;
                if (b.destroyed) continue;
                if (on) Wake(b);
                else Sleep(b);
            }
            if (!on) foreach (var c in routines.Where(c => c.owner.gameObject == g).ToArray()) { c.done = true; routines.Remove(c); }
            foreach (var ch in g.transform.children.ToArray())
                if (ch.gameObject.activeSelf && !ch.destroyed && (!on || g.activeInHierarchy)) Toggle(ch.gameObject, on);
        }

        // Runs a routine until it yields; false when it has finished. As in Unity, an exception
        // ends the routine with a logged error, and its caller goes on.
        internal static bool Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogError(x); c.stack.Clear(); break; }
                if (!more) { c.stack.Pop(); continue; }
                var y = e.Current;
                c.frame = frame;
                if (y is IEnumerator n) { c.stack.Push(n); continue; }
                // Any yielded value other than a nested IEnumerator resumes the routine on the
                // next Frame, whereas Unity honours yield instructions such as WaitForSeconds and
                // waits out their time.
                return true;
            }
            c.done = true;
            return false;
        }

        static MethodInfo Method(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out var m))
            {
                for (var x = t; x != null && m == null; x = x.BaseType)
                    m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(i => i.Name == name && i.GetParameters().Length <= 1).OrderByDescending(i => i.GetParameters().Length).FirstOrDefault();
                methods[(t, name)] = m;
            }
            return m;
        }

        // Calls a message by name; false when the object has no such method. A returned IEnumerator runs as a coroutine.
        internal static bool Call(object target, string name, object arg = null)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return false;
            var r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
            if (r is IEnumerator e && target is MonoBehaviour b) b.StartCoroutine(e);
            return true;
        }
    }

    public static partial class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static partial class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>
        /// Fractions queued by Engine.QueueRandom are used first, in order, so a queued 0.5 makes
        /// the int Range(0, 10) give 0 + (int)(0.5 * 10) = 5; Unity's Random has no such queue.
        /// </summary>
        static float Next() { return Engine.randoms.Count > 0 ? Engine.randoms.Dequeue() : (float)rng.NextDouble(); }

        public static float Range(float min, float max) { return min + Next() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : Math.Min(min + (int)(Next() * (max - min)), max - 1); }
    }

    public static partial class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static partial class Debug
    {
        /// <summary>
        /// Writes to standard output and drops the context object, which Unity uses to select that
        /// object from the Console.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    public static partial class Screen
    {
        /// <summary>
        /// A fixed width, unlike Unity, which reports the actual screen or window width.
        /// </summary>
        public static int width { get { return 1280; } }
    }

    public static partial class Application
    {
        public static string loadedLevelName { get { return Engine.sceneName; } }
    }

    public static partial class Resources
    {
        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            // A missing path yields a new empty asset, named after the path and cached, where
            // Unity returns null.
            if (!Engine.resources.TryGetValue(path, out var o) || o == null)
            {
                if (typeof(T) != typeof(Object) && typeof(T) != typeof(GameObject) && !typeof(Component).IsAssignableFrom(typeof(T)))
                    o = (Object)Activator.CreateInstance(typeof(T), true);
                else
                {
                    var g = new GameObject();
                    Engine.MakeAsset(g);
                    if (typeof(Component).IsAssignableFrom(typeof(T))) g.AddComponent(typeof(T));
                    o = g;
                }
                o.name = path;
                Engine.AddResource(path, o);
            }
            if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return o as T;
        }
    }

    public static partial class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this in-memory dictionary and Engine.Reset wipes them, while Unity
        /// keeps PlayerPrefs across sessions.
        /// </summary>
        static readonly Dictionary<string, object> d = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return d.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return d.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return d.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { d[key] = value; }
        public static void SetFloat(string key, float value) { d[key] = value; }
        public static void SetString(string key, string value) { d[key] = value; }
        public static void DeleteAll() { d.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static partial class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }

        public static void LoadScene(string sceneName)
        {
            // Root objects not kept are destroyed and sceneLoaded fires at once, with no scene
            // content built, whereas Unity completes LoadScene on the next frame.
            foreach (var g in Engine.scene.ToArray())
                if (g.transform.parent == null && !g.keep) Object.Destroy(g);
            Engine.sceneName = sceneName;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
