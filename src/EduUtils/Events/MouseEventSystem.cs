using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Gives the pointer events of its object (or of a child's collider) with the object as target.
    /// </summary>
    public class MouseEventSystem : MonoBehaviour
    {
        public event UnityAction<GameObject, MouseEventType> MouseEvent;

        void Awake()
        {
            _ = MouseEventProccessor.Instance;
        }

        internal void Dispatch(MouseEventType type)
        {
            MouseEvent?.Invoke(gameObject, type);
        }
    }
}
