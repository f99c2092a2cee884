namespace EduUtils.Interface.Events
{
    /// <summary>
    /// What a navigation step is about to do: its kind, what it goes to, and that target's name.
    /// </summary>
    public class NavigationEventParams
    {
        public enum EventType
        {
            START
        }

        public enum NavigationTargetType
        {
            MOVIE
        }

        public readonly EventType type;
        public readonly NavigationTargetType targetType;
        public readonly string target;

        public NavigationEventParams(EventType type, NavigationTargetType targetType, string target)
        {
            this.type = type;
            this.targetType = targetType;
            this.target = target;
        }
    }
}
