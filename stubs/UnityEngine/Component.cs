// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour with its lifecycle, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        internal void Kill(bool alone)
        {
            if (destroyed) return;
            if (alone && this is Transform)
            {
                Debug.LogError("A Transform goes only with its GameObject: destroy the object.");
                return;
            }
            (this as MonoBehaviour)?.Shutdown();
            destroyed = true;
            if (alone) go.comps.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                (this as MonoBehaviour)?.Sync();
            }
        }

        public bool isActiveAndEnabled => m_Enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, on, started, gone;

        // Brings the callbacks in line with the object's state: Awake once active, then OnEnable/OnDisable.
        internal void Sync()
        {
            if (destroyed) return;
            if (!awoken && go.activeInHierarchy)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            bool want = awoken && !gone && enabled && go.activeInHierarchy;
            if (want != on)
            {
                on = want;
                Engine.Call(this, want ? "OnEnable" : "OnDisable");
            }
            if (!go.activeInHierarchy) StopAllCoroutines();
        }

        internal void Shutdown()
        {
            gone = true;
            Sync();
            StopAllCoroutines();
            Engine.invokes.RemoveAll(i => i.target == this);
            if (awoken) Engine.Call(this, "OnDestroy");
            Engine.behaviours.Remove(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gone || destroyed || !go.activeInHierarchy)
            {
                Debug.LogError($"No coroutine on {name}: the object is inactive.");
                return null;
            }
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.Stop();
        }

        public void StopAllCoroutines()
        {
            for (int i = Engine.coroutines.Count - 1; i >= 0; i--)
                if (Engine.coroutines[i].owner == this) Engine.coroutines[i].Stop();
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Engine.now + time, Engine.frame));
    }
}
