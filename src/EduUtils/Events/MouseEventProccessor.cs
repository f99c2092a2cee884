/*
 * Turns mouse input into per-object pointer events each frame. Update hit-tests once through
 * FindTarget, which climbs from the collider under the pointer to the first ancestor carrying a
 * MouseEventSystem or a SequenceMouseEvent. Send then passes the event to whichever of those the
 * target holds. _over tracks the hovered target for ENTER and EXIT, and _pressed holds the target
 * of the last press, so CLICK fires only when the release lands on that same target.
 */
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Hit-tests the pointer against the 2D colliders every frame and sends the mouse events to the
    /// nearest object, from the hit one up through its parents, that has a MouseEventSystem or a
    /// SequenceMouseEvent. Created on first use; it survives scene loads.
    /// </summary>
    public class MouseEventProccessor : MonoBehaviour
    {
        static MouseEventProccessor _instance;

        /// <summary>When set, ENTER, OVER (every following frame) and EXIT are sent too.</summary>
        public bool captureMouseMouveEvents;

        GameObject _over;
        GameObject _pressed;

        public static MouseEventProccessor Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("MouseEventProccessor");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<MouseEventProccessor>();
                }
                return _instance;
            }
        }

        void Update()
        {
            GameObject hit = FindTarget();
            if (captureMouseMouveEvents)
            {
                // Moving from one target to another sends EXIT to the old one and ENTER to the new
                // one. Either may be null, and Send then skips it.
                if (hit != _over)
                {
                    Send(_over, MouseEventType.EXIT);
                    _over = hit;
                    Send(hit, MouseEventType.ENTER);
                }
                else
                {
                    Send(hit, MouseEventType.OVER);
                }
            }
            else
            {
                // Cleared so that turning capture back on over a target sends ENTER rather than
                // OVER.
                _over = null;
            }

            if (Input.GetMouseButtonDown(0))
            {
                _pressed = hit;
                Send(hit, MouseEventType.MOUSE_CLICK);
            }
            if (Input.GetMouseButtonUp(0))
            {
                Send(hit, MouseEventType.UP);
                // A press on A and a release on B sends UP to B and no CLICK.
                if (hit != null && hit == _pressed)
                {
                    Send(hit, MouseEventType.CLICK);
                }
                _pressed = null;
            }
        }

        static GameObject FindTarget()
        {
            // Camera.main must exist, and only the single collider that OverlapPoint returns is
            // considered.
            Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            for (Transform t = hit != null ? hit.transform : null; t != null; t = t.parent)
            {
                if (t.GetComponent<MouseEventSystem>() != null || t.GetComponent<SequenceMouseEvent>() != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static void Send(GameObject target, MouseEventType type)
        {
            if (target == null)
            {
                return;
            }
            // A target with both components gets the event through both.
            MouseEventSystem mouse = target.GetComponent<MouseEventSystem>();
            if (mouse != null)
            {
                mouse.Dispatch(type);
            }
            SequenceMouseEvent sequence = target.GetComponent<SequenceMouseEvent>();
            if (sequence != null)
            {
                sequence.Dispatch(type);
            }
        }
    }
}
