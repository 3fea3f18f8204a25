// Stand-in for the Unity engine (UnityEngine): Object — destroyed objects equal null; Instantiate, Destroy and Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get => this is Component c && c.go != null ? c.go.name : objName;
            set { if (this is Component c && c.go != null) c.go.name = value; else objName = value; }
        }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (ReferenceEquals(a, null) ? !Alive(b) : ReferenceEquals(b, null) && !Alive(a));
        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        /// <summary>
        /// An object that is neither a GameObject nor a Component is marked destroyed at once, so
        /// it equals null straight after this call, whereas Unity delays destruction until after
        /// the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.Kill();
            else if (obj is Component c) c.Kill(true);
            else if (obj != null) obj.destroyed = true;
        }

        // There are no scene loads to survive.
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) { var l = Found(type, true); return l.Count > 0 ? l[0] : null; }

        public static Object[] FindObjectsOfType(Type type)
        {
            var l = Found(type, false);
            var a = (Object[])Array.CreateInstance(type, l.Count);
            l.CopyTo(a);
            return a;
        }

        static List<Object> Found(Type type, bool first)
        {
            var l = new List<Object>();
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(go)) l.Add(go);
                    foreach (var c in go.comps) if (type.IsInstanceOfType(c)) l.Add(c);
                    if (first && l.Count > 0) break;
                }
            return l;
        }

        // Instantiate copies the tree, then the fields (Unity's serialization rules), then runs the copy's lifecycle.
        static Object Clone(Object original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(object, object)>();
            GameObject root = original as GameObject ?? (original as Component)?.go;
            if (root == null)
            {
                object asset = Engine.New(original.GetType());
                map[original] = asset;
                CopyFields(original, asset, map);
                ((Object)asset).name = original.name + "(Clone)";
                return (Object)asset;
            }
            GameObject clone = CloneTree(root, parent, map, pairs);
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            clone.name = root.name + "(Clone)";
            Engine.Sync(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(object, object)> pairs)
        {
            var go = new GameObject(src.name);
            if (src.transform.GetType() != typeof(Transform)) go.SetTransform((Transform)Engine.New(src.transform.GetType()));
            go.transform.Link(parent);
            map[src] = go;
            pairs.Add((src, go));
            foreach (var c in src.comps)
            {
                Component n = go.transform;
                if (!(c is Transform)) go.Add(n = (Component)Engine.New(c.GetType()));
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var t in src.transform.children) CloneTree(t.go, go.transform, map, pairs);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly object Skip = new object();

        // The engine's own types keep all their state but [NonSerialized]; other types keep public and [SerializeField] fields.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                if (!fieldCache.TryGetValue(t, out var fields))
                    fieldCache[t] = fields = Array.FindAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        f => (f.Attributes & FieldAttributes.NotSerialized) == 0 && (engine || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly));
                foreach (var f in fields)
                {
                    object v = Copy(f.GetValue(src), engine, map);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object Copy(object v, bool engine, Dictionary<object, object> map)
        {
            // A null field of a plain serializable class stays null in the clone, whereas Unity's
            // serializer fills such a field with a new instance.
            if (v == null) return null;
            // A value met before gives back its first copy, so two fields naming one plain
            // serializable object share a single copy in the clone, whereas Unity's serializer
            // gives each field its own copy.
            if (map.TryGetValue(v, out var done)) return done;
            Type t = v.GetType();
            if (v is Object || v is string || t.IsPrimitive || t.IsEnum || v is decimal) return v;
            if (v is Delegate d)
            {
                if (!engine) return Skip;
                Delegate r = null;
                foreach (var e in d.GetInvocationList())
                    r = Delegate.Combine(r, e.Target != null && map.TryGetValue(e.Target, out var to) ? Delegate.CreateDelegate(e.GetType(), to, e.Method) : e);
                return r;
            }
            bool library = t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System");
            if (t.IsValueType)
            {
                if (!library && t.Assembly != typeof(Object).Assembly) CopyFields(v, v, map);
                return v;
            }
            if (v is Array a)
            {
                var c = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = c;
                for (int i = 0; i < a.Length; i++) c.SetValue(Value(Copy(a.GetValue(i), engine, map)), i);
                return c;
            }
            if (v is IList l && t.IsGenericType)
            {
                var c = (IList)Activator.CreateInstance(t);
                map[v] = c;
                foreach (var e in l) c.Add(Value(Copy(e, engine, map)));
                return c;
            }
            if (v is IDictionary dict && engine)
            {
                var c = (IDictionary)Activator.CreateInstance(t);
                map[v] = c;
                foreach (DictionaryEntry e in dict) c[Copy(e.Key, engine, map)] = Value(Copy(e.Value, engine, map));
                return c;
            }
            if (library) return engine ? v : Skip;
            if (!engine && (t.Attributes & TypeAttributes.Serializable) == 0) return Skip;
            object copy = Engine.New(t);
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }

        static object Value(object v) => v == Skip ? null : v;
    }
}
