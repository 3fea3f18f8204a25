// Stand-in for the Unity engine (UnityEngine): GameObject — activity, components and [RequireComponent].
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal bool active = true;
        [NonSerialized] internal bool asset, dying;
        [NonSerialized] internal List<Component> comps = new List<Component>();
        [NonSerialized] Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            SetTransform(new Transform());
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tr;
        public bool activeSelf => active;
        public bool activeInHierarchy => Active(false);

        // A template's own tree counts as active for looking up its components.
        bool Active(bool inAsset) => active && (inAsset || !asset) && !dying && !destroyed && (tr.up == null || tr.up.go.Active(inAsset));

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // Only the first type named by each RequireComponent is added here; Unity also adds
            // the second and third.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(tr)) SetTransform((Transform)Engine.New(type));
                return tr;
            }
            var c = (Component)Engine.New(type);
            Add(c);
            (c as MonoBehaviour)?.Sync();
            return c;
        }

        internal void Add(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        // A RectTransform takes the place of the plain Transform, keeping its values, parent and children.
        internal void SetTransform(Transform n)
        {
            Transform old = tr;
            tr = n;
            n.go = this;
            if (ReferenceEquals(old, null)) { comps.Insert(0, n); return; }
            comps[comps.IndexOf(old)] = n;
            n.m_LocalPosition = old.m_LocalPosition;
            n.m_LocalRotation = old.m_LocalRotation;
            n.m_LocalScale = old.m_LocalScale;
            n.up = old.up;
            if (n.up != null) n.up.children[n.up.children.IndexOf(old)] = n;
            n.children = old.children;
            foreach (var c in n.children) c.up = n;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in comps) if (c is T t) l.Add(t);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            if (includeInactive || Active(true)) Collect(l, includeInactive);
            return l.ToArray();
        }

        void Collect<T>(List<T> l, bool includeInactive)
        {
            foreach (var c in comps) if (c is T t) l.Add(t);
            foreach (var t in tr.children) if (includeInactive || t.go.active) t.go.Collect(l, includeInactive);
        }

        // OnDisable and OnDestroy run on the whole tree; then it is gone.
        internal void Kill()
        {
            if (destroyed || dying) return;
            dying = true;
            Engine.Sync(this);
            foreach (var c in comps.ToArray()) c.Kill(false);
            foreach (var t in tr.children.ToArray()) t.go.Kill();
            tr.Link(null);
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }
}
