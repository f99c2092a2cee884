using System.Reflection;
using UnityEngine;
using Xunit;

public class AtFishingTests
{
    [Fact]
    public void PlaysEachFishToTheEnd()
    {
        var log = Play.Open("game2");
        var game = Object.FindObjectsOfType<AtFishingGame>()[0];
        var asked = typeof(AtFishingGame).GetField("_askedSide", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int round = 0; round < game._fishPrefab.transform.childCount; round++)
        {
            var right = game._clickableSides[(int)asked.GetValue(game)];
            if (round == 0)
                G1Play.Click(log, game._clickableSides[1 - (int)asked.GetValue(game)].gameObject, "wrong");
            G1Play.Click(log, right.gameObject, "good");
            Assert.Equal(0, right.CurrentChildIndex);
            // The ship turns (2 s), then the next pair swims in (at most 2 s).
            Host.Run(4.5f);
        }
        G1Play.AssertEnded(log);
    }
}
