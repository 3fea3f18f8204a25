// Stand-in for the Unity engine (UnityEngine): what a coroutine may yield, and the coroutine itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Waits while keepWaiting is true: a coroutine runs it as a nested enumerator.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly List<Coroutine> waiters = new List<Coroutine>();
        Coroutine awaited;
        int frame;
        double until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            stack.Push(root);
        }

        internal bool Due => !done && awaited == null && frame <= Engine.frame && Engine.now + 1e-6 >= until;

        // Runs to the next yield: nested enumerators run inline, a finished awaited coroutine resumes its waiters at once.
        internal void Step()
        {
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex)
                {
                    Engine.Report(ex, owner, "coroutine");
                    Stop();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count > 0) continue;
                    Stop();
                    foreach (var waiter in waiters) { waiter.awaited = null; waiter.Step(); }
                    return;
                }
                object y = e.Current;
                if (y is IEnumerator inner) { stack.Push(inner); continue; }
                if (y is Coroutine other)
                {
                    if (other.done) continue;
                    awaited = other;
                    other.waiters.Add(this);
                    return;
                }
                frame = Engine.frame + 1;
                until = y is WaitForSeconds w ? Engine.now + w.seconds : 0;
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            Engine.coroutines.Remove(this);
        }
    }
}
