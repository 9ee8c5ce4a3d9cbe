// Stand-in for the Unity engine's UnityEngine.Object: null-on-destroy, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object x ? this == x : o == null && Dead(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Clone(original, default, default); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation, true); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        /// <summary>
        /// Destroys at once in this stub, unlike Unity, which delays the destruction until after
        /// the current update loop and leaves the object usable until then.
        /// </summary>
        public static void Destroy(Object obj) { Kill(obj, true); }
        public static void DestroyImmediate(Object obj) { Kill(obj, true); }

        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var g in Engine.scene.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                if (g is T t) r.Add(t);
                foreach (var c in g.comps) if (c is T x) r.Add(x);
            }
            return r.ToArray();
        }

        // Destroys at once; messages = false for Engine.Reset.
        internal static void Kill(Object obj, bool messages)
        {
            if (Dead(obj)) return;
            if (obj is GameObject g)
            {
                var p = g.transform.parent0;
                if ((object)p != null) p.children.Remove(g.transform);
                KillGo(g, messages);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform does nothing here; Unity also refuses it, but it logs an
                // error.
                if (c is Transform) return;
                var b = c as MonoBehaviour;
                if (messages && b != null && b.awoken)
                {
                    Engine.Sleep(b);
                    Engine.Call(b, "OnDestroy");
                }
                c.gameObject.comps.Remove(c);
                if (b != null) Engine.behs.Remove(b);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void KillGo(GameObject g, bool messages)
        {
            if (messages)
                foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray())
                    if (b.awoken && !b.destroyed)
                    {
                        Engine.Sleep(b);
                        Engine.Call(b, "OnDestroy");
                    }
            foreach (var ch in g.transform.children.ToArray()) KillGo(ch.gameObject, messages);
            foreach (var c in g.comps)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) Engine.behs.Remove(b);
            }
            g.destroyed = true;
            Engine.scene.Remove(g);
        }

        static Object Clone(Object o, Vector3 pos, Quaternion rot, bool pose = false)
        {
            var src = o as GameObject ?? (o as Component)?.gameObject;
            if (src == null)
            {
                var c = (Object)o.MemberwiseClone();
                c.name = o.name + "(Clone)";
                return c;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyGo(src, map);
            foreach (var kv in map.ToArray())
                if (kv.Value is Component nc && !(nc is Transform))
                    foreach (var f in Fields(nc.GetType())) f.SetValue(nc, Map(f.GetValue(nc), map));
            copy.name = src.name + "(Clone)";
            if (pose) { copy.transform.position = pos; copy.transform.rotation = rot; }
            if (copy.activeInHierarchy) Engine.Toggle(copy, true);
            return (Object)map[o];
        }

        static GameObject CopyGo(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name);
            g.self = s.self;
            g.tag = s.tag;
            var t = g.transform;
            t.lp = s.transform.lp; t.lr = s.transform.lr; t.ls = s.transform.ls;
            if (t is RectTransform rt && s.transform is RectTransform rs) { rt.sizeDelta = rs.sizeDelta; rt.anchoredPosition = rs.anchoredPosition; }
            map[s] = g;
            map[s.transform] = t;
            foreach (var c in s.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                // Copies every instance field, private and unserialized ones too, unlike Unity,
                // which copies only serialized fields and leaves the rest at their initial values.
                foreach (var f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
                if (c is Behaviour b) ((Behaviour)n).on = b.on;
                if (n is Renderer r && r.mat != null) r.mat = (Material)Instantiate(r.mat);
                g.Attach(n);
                map[c] = n;
            }
            foreach (var ch in s.transform.children)
            {
                var cg = CopyGo(ch.gameObject, map);
                cg.transform.parent0 = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static object Map(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Map(n.GetValue(i), map), i);
                return n;
            }
            var t = v.GetType();
            if (v is Events.UnityEventBase) return Activator.CreateInstance(t, true);
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                if (map.TryGetValue(v, out var done)) return done;
                var c = map[v] = memberwiseClone.Invoke(v, null);
                foreach (var f in Fields(t)) f.SetValue(c, Map(f.GetValue(c), map));
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) l.Add(Map(e, map));
                return l;
            }
            return v;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Instance fields of the type and its bases, down to (not including) the engine's core bases or object.
        static FieldInfo[] Fields(Type t)
        {
            if (!fieldCache.TryGetValue(t, out var r))
            {
                var l = new List<FieldInfo>();
                for (var x = t; x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != typeof(object); x = x.BaseType)
                    l.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fieldCache[t] = r = l.ToArray();
            }
            return r;
        }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var s = (T)Activator.CreateInstance(typeof(T), true);
            Engine.Call(s, "Awake");
            Engine.Call(s, "OnEnable");
            return s;
        }
    }

    public partial class Coroutine
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal int frame;
        internal bool done;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
