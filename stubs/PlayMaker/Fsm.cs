// Stand-in for PlayMaker: the state machine, its states and their event transitions.
using System;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        internal readonly PlayMakerFSM owner;
        readonly Dictionary<string, FsmState> states = new Dictionary<string, FsmState>();
        readonly Dictionary<string, string> globalTransitions = new Dictionary<string, string>();
        [NonSerialized] FsmState active, busy;
        int switches;

        internal Fsm(PlayMakerFSM owner) { this.owner = owner; }

        public string StartState { get; set; }

        public string ActiveStateName => active?.Name;

        /// <summary>
        /// States and transitions are built in code here. In PlayMaker they are set up in the
        /// editor and stored with the component.
        /// </summary>
        public FsmState AddState(string name, params FsmStateAction[] actions)
        {
            var state = new FsmState(name, actions);
            states.Add(name, state);
            StartState ??= name;
            foreach (var action in actions) action.Fsm = this;
            return state;
        }

        public void AddTransition(string fromState, string eventName, string toState) => states[fromState].transitions[eventName] = toState;

        public void AddGlobalTransition(string eventName, string toState) => globalTransitions[eventName] = toState;

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null) Event(fsmEvent.Name);
        }

        public void Event(string eventName)
        {
            if (active == null || eventName == null) return;
            if (active.transitions.TryGetValue(eventName, out var to) || globalTransitions.TryGetValue(eventName, out to)) Switch(states[to]);
        }

        internal void Start()
        {
            if (StartState != null) Switch(states[StartState]);
        }

        internal void Stop() => Switch(null);

        internal void Update()
        {
            if (active == null) return;
            int gen = switches;
            busy = active;
            foreach (var action in active.Actions)
            {
                if (!action.Finished) action.OnUpdate();
                if (gen != switches) return;
            }
            busy = null;
            CheckFinished();
        }

        internal void ActionFinished(FsmStateAction action)
        {
            if (active != null && busy != active && Array.IndexOf(active.Actions, action) >= 0) CheckFinished();
        }

        void Switch(FsmState to)
        {
            var from = active;
            active = busy = null;
            int gen = ++switches;
            if (from != null) foreach (var action in from.Actions) action.Exit();
            if (to == null || gen != switches) return;
            active = busy = to;
            foreach (var action in to.Actions)
            {
                action.Enter();
                if (gen != switches) return;
            }
            busy = null;
            CheckFinished();
        }

        void CheckFinished()
        {
            if (active.Actions.Length > 0 && Array.TrueForAll(active.Actions, a => a.Finished)) Event("FINISHED");
        }
    }

    public class FsmState
    {
        internal readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

        internal FsmState(string name, FsmStateAction[] actions)
        {
            Name = name;
            Actions = actions;
        }

        public string Name { get; }

        public FsmStateAction[] Actions { get; }
    }
}
