// Stand-in for UnityEngine's MonoBehaviour, coroutines and yield instructions (the Unity engine is not available
// here): messages (Awake, OnEnable, Start, Update, OnDisable, OnTriggerEnter2D...) are found by name,
// private ones too; coroutines resume once per frame after Update; Invoke calls a method by name later.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _started;
        static readonly Dictionary<(Type, string, int), MethodInfo> Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<Invocation> Invocations = new List<Invocation>();

        sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal float time, rate;
            internal int frame;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(Message(methodName) as IEnumerator);
        public void StopAllCoroutines() => Coroutine.StopAll(this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        // Calls the method after time seconds, then every repeatRate seconds (once when repeatRate is 0).
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Invocations.Add(new Invocation { owner = this, name = methodName, time = Time.time + time, rate = repeatRate, frame = Time.frameCount });

        public void CancelInvoke() => Invocations.RemoveAll(i => ReferenceEquals(i.owner, this));
        public void CancelInvoke(string methodName) => Invocations.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName);

        internal override void Live(bool on) => Message(on ? "OnEnable" : "OnDisable");

        internal void RunStart()
        {
            _started = true;
            if (Message("Start") is IEnumerator routine) StartCoroutine(routine);
        }

        internal object Message(string name, params object[] args) =>
            Find(GetType(), name, args.Length) is MethodInfo m ? Call(m, args) : null;

        // An exception in a message is logged and the frame goes on, as in Unity.
        internal object Call(MethodInfo method, object[] args)
        {
            try { return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Host.Fail(e); return null; }
        }

        // The method of that name and parameter count, declared by the script's class or its bases.
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            if (Methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return Methods[(type, name, parameters)] = found;
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in Invocations.ToArray())
            {
                if (!Invocations.Contains(i) || Time.frameCount <= i.frame || Time.time < i.time - 1e-4f) continue;
                if (i.rate > 0) i.time += i.rate;
                else Invocations.Remove(i);
                if (Find(i.owner.GetType(), i.name, 0) is MethodInfo m) i.owner.Call(m, Array.Empty<object>());
                else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
            }
        }

        internal static void ClearInvokes() => Invocations.Clear();
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) => _seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil : YieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) => _predicate = predicate;
        internal override bool keepWaiting => !_predicate();
    }

    // A running coroutine: its iterator and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> Running = new List<Coroutine>();
        readonly MonoBehaviour _owner;
        readonly IEnumerator _routine;
        object _wait;
        int _frame;
        double _until;
        bool _done;

        Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _routine = routine; }

        // Runs at once up to the first yield.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            Running.Add(c);
            c.Resume();
            return c;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in Running.Where(c => ReferenceEquals(c._owner, owner)).ToArray()) c.Stop();
        }

        internal static void Clear() => Running.Clear();

        // Resumes the ones whose wait is over: WaitForEndOfFrame ones at the end of the frame, the others after Update
        // (never in the frame in which they yielded).
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in Running.ToArray())
                if (!c._done && (c._wait is WaitForEndOfFrame) == endOfFrame && c.Ready) c.Resume();
        }

        bool Ready => _wait is WaitForEndOfFrame ? Time.frameCount >= _frame
            : Time.frameCount > _frame && (_wait is WaitForSeconds ? Time._time >= _until - 1e-4 : !(_wait is YieldInstruction y && y.keepWaiting));

        void Resume()
        {
            bool more;
            try { more = _routine.MoveNext(); }
            catch (Exception e) { Host.Fail(e); more = false; }
            if (!more)
            {
                Stop();
                return;
            }
            _wait = _routine.Current;
            _frame = Time.frameCount;
            if (_wait is WaitForSeconds w) _until = Time._time + w._seconds;
        }

        void Stop()
        {
            _done = true;
            Running.Remove(this);
        }
    }
}
