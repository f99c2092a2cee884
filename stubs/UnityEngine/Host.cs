// Not part of Unity: the host surface of the engine stand-in (the Unity engine is not available here). It steps
// frames, feeds the pointer, registers the scenes that are built in code, and makes prefabs. Engine holds the scene
// (root objects in order), the deferred messages and destroys, and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 0.02f;
        public static TextWriter Log = Console.Out;
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static void RegisterScene(string name, Action build) => Scenes[name] = build;
        public static bool HasScene(string name) => Scenes.ContainsKey(name);

        // Runs build with messages deferred; then every new active scene object gets Awake and OnEnable.
        public static void Build(Action build)
        {
            Engine.Building++;
            try { build(); }
            finally { Engine.Building--; }
            if (Engine.Building == 0)
                foreach (GameObject root in Engine.Roots.ToArray()) Engine.Refresh(root);
        }

        public static void Step()
        {
            Engine.Stepping = true;
            try { Frame(); }
            finally { Engine.Stepping = false; }
        }

        static void Frame()
        {
            Time.frameCount++;
            // Every frame lasts exactly FrameTime, unlike Unity, where deltaTime follows the real
            // time of each frame.
            Time.deltaTime = FrameTime;
            Time._time += FrameTime;
            Input.Tick();
            foreach (MonoBehaviour m in Engine.Live<MonoBehaviour>())
                if (m._live && !m._started) m.RunStart();
            foreach (MonoBehaviour m in Engine.Live<MonoBehaviour>())
                if (m._live && m._started && MonoBehaviour.Find(m.GetType(), "Update", 0) is MethodInfo update)
                    m.Call(update, Array.Empty<object>());
            Coroutine.Tick(false);
            MonoBehaviour.RunInvokes();
            foreach (Animator a in Engine.Live<Animator>()) a.Advance(FrameTime);
            // 2D physics is simulated here, after Update and the animators; Unity runs its physics
            // step before Update, in the fixed-update loop.
            Physics2D.Simulate();
            Coroutine.Tick(true);
            foreach (var (obj, _) in Engine.Doomed.Where(d => d.time <= Time._time + 1e-4).ToArray())
            {
                Engine.Doomed.RemoveAll(d => ReferenceEquals(d.obj, obj));
                Engine.DestroyNow(obj);
            }
            SceneManager.Tick();
        }

        // Steps until that much game time has passed.
        public static void Run(float seconds)
        {
            double end = Time._time + seconds;
            while (Time._time < end - FrameTime / 2) Step();
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            double end = Time._time + maxSeconds;
            while (!done())
            {
                if (Time._time >= end - FrameTime / 2) return false;
                Step();
            }
            return true;
        }

        public static void SetPointer(Vector3 screenPosition) => Input.mousePosition = screenPosition;
        public static void PointerDown() => Input._pressed = true;
        public static void PointerUp() => Input._released = true;

        // An asset root: it and what is parented under it get no messages and are not part of the scene.
        public static GameObject CreatePrefab(string name) => new GameObject(name) { _prefab = true };

        public static IEnumerable<GameObject> SceneObjects() => Engine.Walk(true);

        public static void Reset()
        {
            foreach (GameObject root in Engine.Roots.ToArray()) Engine.DestroyNow(root, true);
            Engine.Doomed.Clear();
            Engine.Building = 0;
            Coroutine.Clear();
            MonoBehaviour.ClearInvokes();
            Physics2D.Clear();
            SceneManager.Clear();
            Time._time = Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.Clear();
        }

        internal static void Fail(Exception e) => Log.WriteLine("[exception] " + e);
    }

    static class Engine
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<(Object obj, double time)> Doomed = new List<(Object, double)>();
        internal static int Building;
        internal static bool Stepping;

        // Scene objects (no assets) in hierarchy order: each root, then its children depth first.
        internal static List<GameObject> Walk(bool includeInactive)
        {
            var list = new List<GameObject>();
            void Visit(GameObject g)
            {
                if (!includeInactive && !g._activeSelf) return;
                list.Add(g);
                foreach (Transform child in g.transform._children) Visit(child.gameObject);
            }
            foreach (GameObject root in Roots)
                if (!root._prefab) Visit(root);
            return list;
        }

        internal static List<T> Live<T>() where T : Component =>
            Walk(false).SelectMany(g => g._components).OfType<T>().Where(c => c._live).ToList();

        internal static void Refresh(GameObject g)
        {
            foreach (Component c in g._components.ToArray()) c.Refresh();
            foreach (Transform child in g.transform._children.ToArray()) Refresh(child.gameObject);
        }

        // Destroys now: OnDisable first (unless quiet), then the object leaves the scene.
        internal static void DestroyNow(Object o, bool quiet = false)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform._children.ToArray()) DestroyNow(child.gameObject, quiet);
                foreach (Component c in g._components.Skip(1).ToArray()) DestroyNow(c, quiet);
                g.transform.Link(null);
                Roots.Remove(g);
                g.transform._destroyed = g._destroyed = true;
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (!quiet && c._live) { c._live = false; c.Live(false); }
                if (c is MonoBehaviour m)
                {
                    Coroutine.StopAll(m);
                    m.CancelInvoke();
                }
                c._gameObject._components.Remove(c);
                c._destroyed = true;
            }
            else o._destroyed = true;
        }

        internal static void Load(string name)
        {
            foreach (GameObject root in Roots.ToArray())
                if (!root._prefab && !root._ddol) DestroyNow(root);
            Doomed.RemoveAll(d => !d.obj);
            SceneManager._active = name;
            Host.Build(Host.Scenes[name]);
        }
    }
}
