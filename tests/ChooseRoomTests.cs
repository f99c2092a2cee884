using System.Linq;
using UnityEngine;
using Xunit;

public class ChooseRoomTests
{
    [Fact]
    public void EveryRoomAskedIsFoundAndTheGameEndsInTheMovie()
    {
        var log = G10Play.Open("game10");
        var game = Object.FindObjectsOfType<ChooseTheRightRoomGame>()[0];
        int guest = game._characterSequence.CurrentChildIndex;
        var clips = game._roomDefinitions[guest]._sentences.Select(s => s._sentenceClip).ToArray();
        for (int q = 0; q < clips.Length; q++)
        {
            int room = G10Play.Heard(clips);
            var said = "[sound] " + clips[room].name;
            if (q == 0)
            {
                // A wrong room sounds once, however often it is clicked; the question can be heard again.
                var wrong = game._clickableAreas[(room + 1) % clips.Length];
                Shell.Click(wrong);
                Shell.Click(wrong);
                Assert.Equal(1, G10Play.Count(log, "[sound] bad"));
                Host.Run(2);
                Shell.Execute("click relisten");
                Assert.Equal(2, G10Play.Count(log, said));
            }
            Shell.Click(game._clickableAreas[room]);
            Assert.Equal(q + 1, G10Play.Count(log, "[sound] good"));
            Assert.Equal(guest, game._roomChars[room].CurrentChildIndex);
            Assert.True(game._roomChars[room].gameObject.activeSelf);
            Assert.Equal(room, game._blackSequence.CurrentChildIndex);
            Host.Run(1.5f);
            Assert.False(game._blackSequence.gameObject.activeSelf);
        }
        Assert.True(game._fireworksHolder.activeSelf);
        G10Play.AssertEnds(log);
    }
}
