// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (magic methods found by reflection, coroutines,
// Invoke), the yield instructions and Coroutine (plain .NET replacement, members the project calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject go;
        public Component() { }
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        /// <summary>Unity's old property: the GameObject's active state.</summary>
        public bool active { get => go.active; set => go.active = value; }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { Debug.LogError("Can't destroy the Transform of " + name + "; destroy the GameObject instead."); return; }
            if (this is MonoBehaviour m) m.Deactivate();
            Kill();
            go?.components.Remove(this);
        }
        internal virtual void Kill() => destroyed = true;
        internal Component CloneFor(GameObject g)
        {
            // MemberwiseClone makes a shallow copy, so a list or array field of the copy is the
            // same object as the original's. Unity's Instantiate gives the copy its own serialized
            // lists and arrays.
            var n = (Component)MemberwiseClone();
            n.NewIdentity();
            n.go = g;
            if (n is MonoBehaviour m) m.awoken = m.live = m.started = m.startQueued = false;
            return n;
        }
    }

    public partial class Behaviour : Component
    {
        bool on = true;
        public bool enabled { get => on; set { if (on == value) return; on = value; (this as MonoBehaviour)?.EnabledChanged(); } }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> all = new();
        internal static readonly List<MonoBehaviour> pendingStart = new();
        static readonly List<Invocation> invokes = new();
        internal bool awoken, live, started, startQueued;

        internal void Activate()
        {
            if (!awoken) { awoken = true; Magic.Call(this, "Awake"); }
            if (enabled && !live && !destroyed && go.activeInHierarchy)
            {
                live = true;
                Magic.Call(this, "OnEnable");
                if (!started && !startQueued) { startQueued = true; pendingStart.Add(this); }
            }
        }
        internal void Deactivate()
        {
            StopAllCoroutines();
            if (live) { live = false; Magic.Call(this, "OnDisable"); }
        }
        internal void EnabledChanged()
        {
            if (destroyed || go == null || !go.activeInHierarchy) return;
            if (enabled) Activate();
            else if (live) { live = false; Magic.Call(this, "OnDisable"); }
        }
        internal override void Kill()
        {
            StopAllCoroutines();
            CancelInvoke();
            if (awoken) Magic.Call(this, "OnDestroy");
            base.Kill();
        }

        // Engine passes (called by EngineLoop)
        internal static void RunStarts()
        {
            var waiting = new List<MonoBehaviour>();
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var m in batch)
                {
                    if (m.destroyed || m.started) { m.startQueued = false; continue; }
                    if (!m.live) { waiting.Add(m); continue; }
                    m.started = true;
                    m.startQueued = false;
                    if (Magic.Call(m, "Start") is IEnumerator e) m.StartCoroutine(e);
                }
            }
            pendingStart.AddRange(waiting);
        }
        internal static void CallAll(string method)
        {
            foreach (var m in all.ToArray()) if (!m.destroyed && m.live && m.started) Magic.Call(m, method);
        }
        internal static void Sweep() => all.RemoveAll(m => m.destroyed);
        internal static void ResetAll() { all.Clear(); pendingStart.Clear(); invokes.Clear(); Coroutine.running.Clear(); }

        public static void print(object message) => Debug.Log(message);

        // Coroutines: they start at once, then resume from EngineLoop; they stop when the object is deactivated or destroyed.
        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => Run(routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            if (!CanRun()) return null;
            var mi = Magic.Pick(GetType(), methodName, value);
            if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Run(Magic.Invoke(mi, this, value) as IEnumerator, methodName);
        }
        bool CanRun()
        {
            if (!destroyed && go != null && go.activeInHierarchy) return true;
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return false;
        }
        Coroutine Run(IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!CanRun()) return null;
            var c = new Coroutine(this, routine, method);
            Coroutine.running.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(IEnumerator routine) => Stop(c => c.root == routine);
        public void StopAllCoroutines() => Stop(c => true);
        void Stop(Func<Coroutine, bool> which) { foreach (var c in Coroutine.running) if (ReferenceEquals(c.owner, this) && which(c)) c.done = true; }

        // Invoke timers run on simulated time, also while the behaviour is disabled (like Unity).
        sealed class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public bool over; }
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add(new Invocation { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });
        public void CancelInvoke() { foreach (var i in invokes) if (ReferenceEquals(i.owner, this)) i.over = true; }
        public void CancelInvoke(string methodName) { foreach (var i in invokes) if (ReferenceEquals(i.owner, this) && i.method == methodName) i.over = true; }
        internal static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.over || i.owner.destroyed) { i.over = true; continue; }
                if (Time.now + 1e-6 < i.due) continue;
                if (i.rate > 0) i.due += i.rate; else i.over = true;
                if (Magic.Pick(i.owner.GetType(), i.method, null) is MethodInfo mi && mi.GetParameters().Length == 0) Magic.Invoke(mi, i.owner, null);
                else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            invokes.RemoveAll(i => i.over);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    /// <summary>Yielded from a coroutine: it waits (one check per frame) while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new();
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string method;
        internal bool done;
        readonly Stack<IEnumerator> stack = new();
        object wait;
        double until;
        int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string method) { this.owner = owner; this.root = root; this.method = method; stack.Push(root); }

        // Runs until the next yield that must wait; a yielded IEnumerator (or CustomYieldInstruction) runs nested.
        internal void Step()
        {
            while (!done)
            {
                if (owner.destroyed) { done = true; return; }
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count > 0) continue;
                    done = true; // whoever waits on this coroutine resumes at once, as in Unity
                    foreach (var c in running.ToArray()) if (!c.done && c.wait == this) c.Step();
                    return;
                }
                var y = e.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is Coroutine co && co.done) continue;
                wait = y;
                running.Remove(this); running.Add(this); // resumed in the order they yielded, as in Unity
                frame = Time.frameCount;
                if (y is WaitForSeconds w) until = Time.now + w.seconds;
                return;
            }
        }
        // phase 0: after Update; 1: end of frame; 2: fixed update
        bool Ready(int phase) => wait switch
        {
            WaitForEndOfFrame => phase == 1,
            WaitForFixedUpdate => phase == 2,
            _ when phase != 0 => false,
            WaitForSeconds => Time.now + 1e-6 >= until,
            Coroutine co => co.done,
            _ => Time.frameCount > frame,
        };
        internal static void Resume(int phase)
        {
            foreach (var c in running.ToArray()) if (!c.done && c.Ready(phase)) c.Step();
            running.RemoveAll(c => c.done);
        }
    }

    /// <summary>Finds and calls methods by name (any visibility) on MonoBehaviours, logging exceptions like Unity.</summary>
    static class Magic
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new();
        static MethodInfo[] Find(Type type, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out var r)) return r;
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1));
                return cache[(type, name)] = list.ToArray();
            }
        }
        // A one-parameter overload when a value is given (and fits), else the parameterless one.
        internal static MethodInfo Pick(Type type, string name, object value)
        {
            var ms = Find(type, name);
            MethodInfo none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                ?? ms.FirstOrDefault(m => m.GetParameters().Length == 1);
            return value != null ? one ?? none : none ?? one;
        }
        internal static object Call(MonoBehaviour m, string name)
        {
            var mi = Find(m.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return mi == null ? null : Invoke(mi, m, null);
        }
        internal static object Invoke(MethodInfo mi, object target, object value)
        {
            try
            {
                object[] args = null;
                if (mi.GetParameters().Length == 1)
                {
                    var pt = mi.GetParameters()[0].ParameterType;
                    args = new[] { value == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null)
                        : pt.IsInstanceOfType(value) ? value : Convert.ChangeType(value, pt) };
                }
                return mi.Invoke(target, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }
        internal static bool Send(MonoBehaviour m, string name, object value)
        {
            var mi = Pick(m.GetType(), name, value);
            if (mi == null) return false;
            if (Invoke(mi, m, value) is IEnumerator e) m.StartCoroutine(e);
            return true;
        }
    }
}
