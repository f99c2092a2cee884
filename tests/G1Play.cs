using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Starts a game scene with the log captured, and checks that a game ended well.</summary>
static class G1Play
{
    public static StringWriter Start(string scene)
    {
        Host.Reset();
        var log = new StringWriter();
        Host.Log = log;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Run(Shell.ActTime);
        return log;
    }

    /// <summary>Clicks an answer and checks the sound it gives.</summary>
    public static void Click(StringWriter log, GameObject target, string sound)
    {
        log.GetStringBuilder().Clear();
        Shell.Click(target);
        Assert.Contains("[sound] " + sound + "\n", log.ToString());
    }

    /// <summary>die(1) plays the chapter's good movie, then the chapter screen opens.</summary>
    public static void AssertEnded(StringWriter log)
    {
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Interface_Capitol", 10));
        Assert.Contains("c1o1g.mp4", log.ToString());
    }
}
