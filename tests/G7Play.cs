using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Plays games 7 to 9 from the test menu, with the log of what was printed.</summary>
static class G7Play
{
    public static StringWriter Log;

    /// <summary>Opens the game from the test menu and gives its game object.</summary>
    public static T Open<T>(string game) where T : Object
    {
        Log = Play.Open("Testing");
        Shell.Execute("click " + game);
        Host.Run(1);
        return Object.FindObjectsOfType<T>().Single();
    }

    /// <summary>The rest of each printed line that starts so, e.g. the clips after "[sound] ".</summary>
    public static List<string> Lines(string start)
    {
        return Log.ToString().Split('\n').Where(l => l.StartsWith(start)).Select(l => l.Substring(start.Length).TrimEnd()).ToList();
    }

    /// <summary>The game died with success: the chapter's movie plays and the chapter screen opens.</summary>
    public static void AssertEnds()
    {
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Interface_Capitol", 10));
        Assert.Equal("c1o1g.mp4", Lines("[movie] ").Single());
    }
}
