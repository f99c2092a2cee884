// Stand-in for UnityEngine's Component and Behaviour (the Unity engine is not available here): a component lives on
// a GameObject and forwards the look-ups to it; it is "live" while its object is an active scene object (not an
// asset) and, for a Behaviour, while it is enabled. Becoming live or not is what OnEnable/OnDisable stand for.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;
        [NonSerialized] internal bool _live;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;
        public override string name { get => _gameObject.name; set => _gameObject.name = value; }

        public bool CompareTag(string tag) => _gameObject.CompareTag(tag);
        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);

        internal virtual bool Enabled => true;

        // Called when the component becomes live (true) or stops being live (false).
        internal virtual void Live(bool on) { }

        // Brings the live state up to date: a script's first activation gets Awake; leaving the active hierarchy
        // stops its coroutines. Messages wait while a Host.Build runs.
        internal void Refresh()
        {
            if (Engine.Building > 0 || _destroyed || _gameObject is null) return;
            bool active = _gameObject.activeInHierarchy && !_gameObject.IsAsset;
            if (this is MonoBehaviour m)
            {
                if (!active) Coroutine.StopAll(m);
                else if (!m._awoken)
                {
                    m._awoken = true;
                    m.Message("Awake");
                    if (_destroyed) return;
                    active = _gameObject.activeInHierarchy;
                }
            }
            bool live = active && Enabled;
            if (live == _live) return;
            _live = live;
            Live(live);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Refresh();
            }
        }

        internal override bool Enabled => _enabled;
    }
}
