/*
 * Answers every room question asked for the one guest shown at the start: the asked room's index
 * picks both the area to tap and the room character that must then show that guest, while the
 * black overlay shows that room and is hidden again 1.5 s later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChooseRoomTests
{
    [Fact]
    public void EveryRoomAskedIsFoundAndTheGameEndsInTheMovie()
    {
        var game = Play.Open<ChooseTheRightRoomGame>("game10");
        int guest = game._characterSequence.CurrentChildIndex;
        var clips = game._roomDefinitions[guest]._sentences.Select(s => s._sentenceClip).ToArray();
        for (int q = 0; q < clips.Length; q++)
        {
            int room = Play.Asked(clips);
            if (q == 0)
            {
                // A wrong room sounds once, however often it is clicked; the question can be heard again.
                var wrong = game._clickableAreas[(room + 1) % clips.Length];
                Shell.Click(wrong);
                Assert.True(Play.Heard("bad"));
                Shell.Click(wrong);
                Assert.False(Play.Heard("bad"));
                Shell.Execute("click relisten");
                Assert.True(Play.Heard(clips[room].name));
            }
            Shell.Click(game._clickableAreas[room]);
            Assert.True(Play.Heard("good"));
            Assert.True(game._roomChars[room].gameObject.activeSelf);
            Assert.Equal(guest, game._roomChars[room].CurrentChildIndex);
            Assert.Equal(room, game._blackSequence.CurrentChildIndex);
            Host.Run(1.5f);
            Assert.False(game._blackSequence.gameObject.activeSelf);
        }
        Assert.True(game._fireworksHolder.activeSelf);
        Play.AssertEnded();
    }
}
