using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Opens a game scene through the host with its log captured, and checks how it ends.</summary>
static class G4Play
{
    static StringWriter _log;

    public static T Open<T>(string scene) where T : Object
    {
        Host.Reset();
        Host.Log = _log = new StringWriter();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Run(2);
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
