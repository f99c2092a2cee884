using System.Reflection;
using UnityEngine;
using Xunit;

public class AtFishingTests
{
    [Fact]
    public void PlaysEachFishToTheEnd()
    {
        Play.Open("game2");
        var game = Object.FindObjectsOfType<AtFishingGame>()[0];
        var asked = typeof(AtFishingGame).GetField("_askedSide", BindingFlags.NonPublic | BindingFlags.Instance);
        // A click before the fish have swum in (within 2 s) does nothing.
        Shell.Click(game._clickableSides[(int)asked.GetValue(game)].gameObject);
        Assert.False(Play.Heard("good"));
        for (int round = 0; round < game._fishPrefab.transform.childCount; round++)
        {
            Host.Run(2);
            var right = game._clickableSides[(int)asked.GetValue(game)];
            if (round == 0)
            {
                Shell.Click(game._clickableSides[1 - (int)asked.GetValue(game)].gameObject);
                Assert.True(Play.Heard("wrong"));
            }
            Shell.Click(right.gameObject);
            Assert.True(Play.Heard("good"));
            Assert.Equal(0, right.CurrentChildIndex);
            // The ship turns, then the next pair comes.
            Host.Run(2);
        }
        Play.AssertEnded();
    }
}
