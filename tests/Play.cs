using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Starts the program as the host does, in a given scene, with what it prints captured, and checks how
/// a game ends.
/// </summary>
public static class Play
{
    static StringWriter _log;

    public static StringWriter Open(string scene, float seconds = Shell.ActTime)
    {
        Host.Reset();
        Host.Log = _log = new StringWriter();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Run(seconds);
        return _log;
    }

    /// <summary>Opens a game scene, lets its intro play, and returns its script.</summary>
    public static T Open<T>(string scene) where T : Object
    {
        Open(scene, 2);
        return Object.FindObjectsOfType<T>()[0];
    }

    /// <summary>Whether the clip was heard since the last call.</summary>
    public static bool Heard(string clip)
    {
        var heard = _log.ToString().Contains("[sound] " + clip + System.Environment.NewLine);
        _log.GetStringBuilder().Clear();
        return heard;
    }

    /// <summary>die(1) ran: the chapter's movie played and the chapter screen followed.</summary>
    public static void AssertEnded()
    {
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Interface_Capitol", 10));
        Assert.Contains("[movie] c1o1g.mp4", _log.ToString());
    }
}
