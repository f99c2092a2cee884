using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Gives the pointer events of its object with the object's ObjectSequence as target.
    /// </summary>
    public class SequenceMouseEvent : MonoBehaviour
    {
        public event UnityAction<ObjectSequence, MouseEventType> MouseEvent;

        void Awake()
        {
            _ = MouseEventProccessor.Instance;
        }

        internal void Dispatch(MouseEventType type)
        {
            MouseEvent?.Invoke(GetComponent<ObjectSequence>(), type);
        }
    }
}
