// Stand-in for UnityEngine.SceneManagement and AsyncOperation (the Unity engine is not available here): scenes are
// built in code by the action the host registered under their name. A load destroys every scene object that is not
// DontDestroyOnLoad and builds the new scene: LoadScene at the end of this frame, LoadSceneAsync on a later frame.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string _active = "";
        static string _next;
        static AsyncOperation _operation;
        static int _frame;

        public static Scene GetActiveScene() => new Scene { name = _active };
        public static void LoadScene(string sceneName) => Request(sceneName, 0);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Request(sceneName, 1);

        // later: 0 loads at the end of the current frame (the next one between frames), 1 a frame after that.
        static AsyncOperation Request(string sceneName, int later)
        {
            if (!Host.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            _next = sceneName;
            _frame = Time.frameCount + (Engine.Stepping ? 0 : 1) + later;
            return _operation = new AsyncOperation();
        }

        // At the end of a frame: the pending load, if its frame has come.
        internal static void Tick()
        {
            if (_next == null || Time.frameCount < _frame) return;
            string name = _next;
            AsyncOperation operation = _operation;
            _next = null;
            Engine.Load(name);
            operation.isDone = true;
        }

        internal static void Clear()
        {
            _active = "";
            _next = null;
        }
    }
}

namespace UnityEngine.Analytics
{
    // No analytics service: the event and its values are printed to Host.Log.
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, System.Collections.Generic.IDictionary<string, object> eventData)
        {
            var values = new System.Text.StringBuilder();
            if (eventData != null)
                foreach (var pair in eventData) values.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
            Host.Log.WriteLine("[analytics] " + customEventName + values);
        }
    }
}
