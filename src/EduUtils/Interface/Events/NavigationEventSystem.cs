/*
 * Holds one process-wide event that announces the start of a navigation step. Callers fetch the
 * eagerly created singleton and dispatch the parameters to its subscribers.
 */
using UnityEngine.Events;

namespace EduUtils.Interface.Events
{
    /// <summary>
    /// Tells its listeners that a navigation step starts.
    /// </summary>
    public class NavigationEventSystem
    {
        static readonly NavigationEventSystem _instance = new NavigationEventSystem();

        public event UnityAction<NavigationEventParams> NavigationStarted;

        public static NavigationEventSystem getInstance()
        {
            return _instance;
        }

        public void dispatchNavivigationStartEvent(NavigationEventParams eventParams)
        {
            // With no subscribers, nothing happens.
            NavigationStarted?.Invoke(eventParams);
        }
    }
}
