using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Clicks answers through the host and checks how a game ends.</summary>
static class G1Play
{
    /// <summary>Clicks an answer and checks the sound it gives (none for null).</summary>
    public static void Click(StringWriter log, GameObject target, string sound)
    {
        log.GetStringBuilder().Clear();
        Shell.Click(target);
        if (sound == null)
            Assert.DoesNotContain("[sound]", log.ToString());
        else
            Assert.Contains("[sound] " + sound + System.Environment.NewLine, log.ToString());
    }

    /// <summary>die(1) plays the chapter's good movie, then the chapter screen opens.</summary>
    public static void AssertEnded(StringWriter log)
    {
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Interface_Capitol", 10));
        Assert.Contains("[movie] c1o1g.mp4", log.ToString());
    }
}
