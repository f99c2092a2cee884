namespace EduUtils.Events
{
    /// <summary>
    /// MOUSE_CLICK on press, UP on release, CLICK on a release over the pressed object; ENTER,
    /// OVER and EXIT only while MouseEventProccessor captures pointer moves.
    /// </summary>
    public enum MouseEventType
    {
        CLICK,
        UP,
        OVER,
        ENTER,
        EXIT,
        MOUSE_CLICK
    }
}
