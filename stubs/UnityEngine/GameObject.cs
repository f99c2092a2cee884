// Stand-in for UnityEngine's GameObject (the Unity engine is not available here): a named, tagged object with its
// Transform first in its component list, an active flag, components added and looked up by type, and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true, _prefab, _ddol;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            _name = name;
            _components.Add(new Transform { _gameObject = this });
            Engine.Roots.Add(this);
        }

        public Transform transform => (Transform)_components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform._parent is null || transform._parent.gameObject.activeInHierarchy);
        internal bool IsAsset => transform.root.gameObject._prefab;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Adds what [RequireComponent] asks for first; an active object's new behaviour gets Awake and OnEnable at once.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (!_components.Exists(r.m_Type0.IsInstanceOfType)) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c._gameObject = this;
            _components.Add(c);
            c.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        // This object and its descendants depth first; inactive ones only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            void Visit(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                found.AddRange(g._components.OfType<T>());
                foreach (Transform child in g.transform._children) Visit(child.gameObject);
            }
            Visit(this);
            return found.ToArray();
        }

        // Calls the method of that name (private too) on every script of this object.
        public void SendMessage(string methodName)
        {
            if (!Notify(methodName)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal bool Notify(string methodName, params object[] args)
        {
            bool received = false;
            foreach (Component c in _components.ToArray())
                if (c is MonoBehaviour m && !m._destroyed && MonoBehaviour.Find(m.GetType(), methodName, args.Length) is MethodInfo method)
                {
                    received = true;
                    m.Call(method, args);
                }
            return received;
        }
    }
}
