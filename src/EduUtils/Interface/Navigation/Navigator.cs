using UnityEngine;
using UnityEngine.SceneManagement;

namespace EduUtils.Interface.Navigation
{
    /// <summary>
    /// Loads scenes in the background; it survives the loads.
    /// </summary>
    public class Navigator : MonoBehaviour
    {
        static Navigator _instance;

        AsyncOperation _loading;

        /// <summary>True from LoadLevel until the scene has loaded.</summary>
        public bool isLoading => _loading != null && !_loading.isDone;

        public static Navigator getInstance()
        {
            if (_instance == null)
            {
                var go = new GameObject("Navigator");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<Navigator>();
            }
            return _instance;
        }

        public void LoadLevel(string name)
        {
            _loading = SceneManager.LoadSceneAsync(name);
        }
    }
}
