// Stand-in for UnityEngine's Time, Debug, Input, Camera, Physics, Handheld and the inspector attributes (the Unity
// engine is not available here). The host sets the time and the pointer; log lines go to Host.Log; the camera maps
// screen to world one to one; a movie is not shown, its file name is printed.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double _time;
        public static float time => (float)_time;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log.WriteLine(message);
        public static void LogWarning(object message) => Host.Log.WriteLine("[warning] " + message);
        public static void LogError(object message) => Host.Log.WriteLine("[error] " + message);
    }

    // Button 0 only; Host.PointerDown/PointerUp take effect at the next frame.
    public static class Input
    {
        internal static bool _pressed, _released, _down, _up;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;

        internal static void Tick()
        {
            _down = _pressed;
            _up = _released;
            _pressed = _released = false;
        }

        internal static void Clear()
        {
            _pressed = _released = _down = _up = false;
            mousePosition = Vector3.zero;
        }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path)
        {
            Host.Log.WriteLine("[movie] " + path);
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public abstract class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    // Marks a private field that Unity serializes, so Instantiate copies it.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    // AddComponent adds the required component first when the object has none.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }
}
