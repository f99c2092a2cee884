using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the program as the host does, in a given scene, with what it prints captured.
/// </summary>
public static class Play
{
    public static StringWriter Open(string scene)
    {
        Host.Reset();
        var log = new StringWriter();
        Host.Log = log;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Run(Shell.ActTime);
        return log;
    }
}
