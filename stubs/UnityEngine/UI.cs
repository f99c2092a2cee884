// Stand-in for UnityEngine.Events, UnityEngine.UI's Button, UnityEngine.EventSystems' EventSystem and TextMeshPro's
// TMP_Text (the Unity engine is not available here): events hold listeners that Invoke calls in order; nothing is
// drawn, so the host clicks a button by invoking its onClick; Select makes it the current EventSystem's selection.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    // The scene's event system; the last one enabled is current.
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        void OnEnable() => current = this;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        // Listeners added at run time are not part of a clone.
        [field: NonSerialized] public UnityEvent onClick { get; set; } = new UnityEvent();

        public void Select()
        {
            if (EventSystem.current) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }
}

namespace TMPro
{
    // Concrete here (Unity's is abstract, its components being TextMeshPro and TextMeshProUGUI).
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
