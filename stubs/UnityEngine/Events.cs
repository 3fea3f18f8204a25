// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent, UnityEvent<T0> and their actions.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // UnityAction / UnityAction<T0> delegates; Instantiate copies them and re-binds their targets.
        protected List<Delegate> listeners = new List<Delegate>();
    }

    // Invoke calls a snapshot: listeners added or removed meanwhile take effect from the next Invoke.
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
