// Stand-in for the Unity engine (UnityEngine): the host's handle on the player loop (Unity has no such class), and the loop's state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class Player
    {
        public static List<string> OpenedURLs { get; } = new List<string>();
        public static bool QuitRequested { get; set; }

        // One frame: time, key edges, Start of newly enabled behaviours, Update, coroutines, then Invokes.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Engine.frame++;
            Engine.now += deltaTime;
            Time.deltaTime = deltaTime;
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();
            for (bool again = true; again;)
            {
                again = false;
                foreach (var b in Engine.behaviours.ToArray())
                    if (b.on && !b.started && !b.destroyed)
                    {
                        b.started = again = true;
                        // The value Start returns is dropped, so a Start written as an IEnumerator
                        // only builds its enumerator here and its body never runs, unlike Unity,
                        // which runs such a Start as a coroutine.
                        Engine.Call(b, "Start");
                    }
            }
            foreach (var b in Engine.behaviours.ToArray())
                if (b.on && b.started && !b.destroyed) Engine.Call(b, "Update");
            foreach (var c in Engine.coroutines.ToArray())
                if (c.Due) c.Step();
            foreach (var i in Engine.invokes.Where(i => i.frame < Engine.frame && Engine.now + 1e-6 >= i.at).OrderBy(i => i.at).ToList())
            {
                Engine.invokes.Remove(i);
                if (i.target.destroyed) continue;
                var m = Engine.Method(i.target.GetType(), i.method, 0);
                if (m == null) Debug.LogError($"Invoke: {i.target.GetType().Name} has no method {i.method}.");
                else Engine.Run(i.target, m, null);
            }
            Input.down.Clear();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 60 - 1e-3); n > 0; n--) Frame();
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        // A finger on the object: pointer down and up, then the click of a Button or Toggle that can be interacted with.
        public static void Tap(GameObject target)
        {
            // The tap goes straight to this object, unlike Unity's event system, which raycasts to
            // find the graphic on top. So nothing checks whether other graphics cover it or
            // whether it has a graphic to hit. Only a null or inactive target, or an enabled
            // canvas group above it that does not block raycasts, stops the tap.
            if (target == null || !target.activeInHierarchy) return;
            for (Transform t = target.transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.blocksRaycasts) return;
            var data = new PointerEventData();
            foreach (var h in Handlers<IPointerDownHandler>(target)) Engine.Run(h, () => h.OnPointerDown(data));
            foreach (var h in Handlers<IPointerUpHandler>(target)) Engine.Run(h, () => h.OnPointerUp(data));
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                // As Unity's click, every Button and Toggle of the first object that has one.
                var all = t.GetComponents<Selectable>().Where(c => c is Button || c is Toggle).ToArray();
                if (all.Length == 0) continue;
                foreach (var s in all.Where(c => c.isActiveAndEnabled && c.IsInteractable()))
                {
                    if (s is Button b) Engine.Run(b, () => b.onClick.Invoke());
                    else if (s is Toggle toggle) Engine.Run(toggle, () => toggle.isOn = !toggle.isOn);
                }
                return;
            }
        }

        static IEnumerable<T> Handlers<T>(GameObject target)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                var l = t.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
                if (l.Length > 0) return l;
            }
            return new T[0];
        }

        // OnApplicationPause, OnApplicationFocus or OnApplicationQuit to every active and enabled behaviour that has it.
        public static void Send(string message, object arg = null)
        {
            foreach (var b in Engine.behaviours.ToArray())
                if (b.on && !b.destroyed)
                {
                    var m = Engine.Method(b.GetType(), message, 1);
                    if (m != null) Engine.Run(b, m, new[] { arg });
                    else if ((m = Engine.Method(b.GetType(), message, 0)) != null) Engine.Run(b, m, null);
                }
        }

        // A prefab template: out of the scene, so it has no lifecycle and Find* skips it.
        public static GameObject Asset(GameObject template)
        {
            template.asset = true;
            template.transform.Link(null);
            Engine.Sync(template);
            return template;
        }

        public static void Reset()
        {
            foreach (var go in Engine.objects)
            {
                go.destroyed = true;
                foreach (var c in go.comps) c.destroyed = true;
            }
            foreach (var c in Engine.coroutines) c.done = true;
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.frame = 0;
            Engine.now = 0;
            Time.deltaTime = 0;
            Input.pressed.Clear();
            Input.down.Clear();
            Input.multiTouchEnabled = true;
            Debug.unityLogger.logEnabled = true;
            Application.Reset();
            Resources.Reset();
            OpenedURLs.Clear();
            QuitRequested = false;
        }
    }
}

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int frame;
        internal static double now;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal sealed record Invocation(MonoBehaviour target, string method, double at, int frame);

        internal static object New(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(null) ?? RuntimeHelpers.GetUninitializedObject(t);

        // Lifecycle of a tree after its activity changed, in tree order.
        internal static void Sync(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.comps.ToArray()) (c as MonoBehaviour)?.Sync();
            foreach (var t in go.transform.children.ToArray()) Sync(t.go);
        }

        // A script's message method by name, private or public, declared on its class or a base class below MonoBehaviour.
        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name, 0);
            if (m != null) Run(b, m, null);
        }

        internal static void Run(object target, MethodInfo m, object[] args) => Run(target, () => m.Invoke(target, args));

        // As in Unity, an exception in a script is reported and the loop goes on.
        internal static void Run(object target, Action a)
        {
            try { a(); }
            catch (Exception ex) { Report(ex is TargetInvocationException t ? t.InnerException : ex, target, "callback"); }
        }

        // Unity logs it unless the log is off.
        internal static void Report(Exception ex, object target, string where) { if (Debug.unityLogger.logEnabled) Console.Error.WriteLine($"{ex.GetType().Name} in {where} of {target}: {ex.Message}\n{ex.StackTrace}"); }
    }
}
