// Stand-in for PlayMaker: the base of state actions, and of actions that cache a component.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        [NonSerialized] readonly List<Coroutine> routines = new List<Coroutine>();

        protected FsmStateAction() { Reset(); }

        public Fsm Fsm { get; internal set; }

        public GameObject Owner { get; private set; }

        public bool Finished { get; private set; }

        public virtual void Reset() { }

        public virtual void OnEnter() { }

        public virtual void OnUpdate() { }

        public virtual void OnExit() { }

        public void Finish()
        {
            Finished = true;
            Fsm?.ActionFinished(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = Fsm.owner.StartCoroutine(routine);
            routines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) Fsm.owner.StopCoroutine(routine);
        }

        internal void Enter()
        {
            Owner = Fsm.owner.gameObject;
            Finished = false;
            routines.Clear();
            OnEnter();
        }

        internal void Exit()
        {
            OnExit();
            foreach (var routine in routines) StopCoroutine(routine);
        }
    }

    public abstract class ComponentAction<T> : FsmStateAction where T : Component
    {
        GameObject cachedGameObject;
        T cachedComponent;

        /// <summary>
        /// Only the rigidbody shortcut exists here. PlayMaker's ComponentAction also offers others,
        /// such as renderer and animation.
        /// </summary>
        protected Rigidbody rigidbody => cachedComponent as Rigidbody;

        protected bool UpdateCache(GameObject go)
        {
            if (go == null) return false;
            if (cachedComponent == null || cachedGameObject != go)
            {
                cachedComponent = go.GetComponent<T>();
                cachedGameObject = go;
            }
            return cachedComponent != null;
        }
    }
}
