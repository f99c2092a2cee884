using System.Collections.Generic;
using System.IO;
using System.Linq;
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

    /// <summary>Opens a game from the test menu, lets its intro play, and returns its script.</summary>
    public static T Open<T>(string game) where T : Object
    {
        Open("Testing");
        Shell.Execute("click " + game);
        Host.Run(2);
        return Object.FindObjectsOfType<T>().Single();
    }

    /// <summary>The rest of each printed line that starts so, e.g. the clips after "[sound] ".</summary>
    public static List<string> Lines(string start)
    {
        return _log.ToString().Split('\n').Where(l => l.StartsWith(start)).Select(l => l.Substring(start.Length).TrimEnd()).ToList();
    }

    /// <summary>Whether the clip was heard since the last call.</summary>
    public static bool Heard(string clip)
    {
        var heard = _log.ToString().Contains("[sound] " + clip + System.Environment.NewLine);
        _log.GetStringBuilder().Clear();
        return heard;
    }

    /// <summary>Which of these clips the game has put on a sound source: the question it asks.</summary>
    public static int Asked(AudioClip[] clips)
    {
        var sources = Object.FindObjectsOfType<AudioSource>();
        return System.Array.FindIndex(clips, c => sources.Any(s => s.clip == c));
    }

    /// <summary>die(1) ran: the chapter's movie played and the chapter screen followed, and nothing threw.</summary>
    public static void AssertEnded()
    {
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Interface_Capitol", 10));
        Assert.Equal("c1o1g.mp4", Lines("[movie] ").Single());
        Assert.Empty(Lines("[exception]"));
    }
}
