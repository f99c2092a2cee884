using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Opens a game scene through the host, tells what a player heard, and checks the game's end.</summary>
static class G10Play
{
    public static StringWriter Open(string scene)
    {
        Host.Reset();
        var log = new StringWriter();
        Host.Log = log;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Run(0.5f);
        return log;
    }

    /// <summary>Which of these clips the game has put on a sound source: the question it asks.</summary>
    public static int Heard(AudioClip[] clips)
    {
        var sources = Object.FindObjectsOfType<AudioSource>();
        return System.Array.FindIndex(clips, c => sources.Any(s => s.clip == c));
    }

    public static int Count(StringWriter log, string line)
    {
        return Regex.Matches(log.ToString(), "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;
    }

    /// <summary>die(1) ran: the chapter's movie played and the chapter screen followed.</summary>
    public static void AssertEnds(StringWriter log)
    {
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Interface_Capitol", 20));
        Assert.Equal(1, Count(log, "[movie] c1o1g.mp4"));
        Assert.DoesNotContain("[exception]", log.ToString());
    }
}
