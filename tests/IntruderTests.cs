/*
 * Plays the intruder game round by round. The test groups the shown sequences by their child
 * index, takes the lone one as the intruder and the other kind as wrong, and waits for the game's
 * asked count to reach each round.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class IntruderTests
{
    [Fact]
    public void TappingTheIntruderOfEachRoundEndsTheGame()
    {
        var game = Play.Open<IntruderGame>("game4");
        for (int round = 1; round <= game._toAsk; round++)
        {
            var kinds = Object.FindObjectsOfType<ObjectSequence>().GroupBy(s => s.CurrentChildIndex).OrderBy(g => g.Count()).ToList();
            Assert.Equal(2, kinds.Count);
            var intruder = Assert.Single(kinds[0]).CurrentChild;
            var other = kinds[1].First().CurrentChild;
            Shell.Click(other);
            Assert.True(Play.Heard("bad"));
            Assert.Equal("grayscale", other.GetComponent<SpriteRenderer>().material.name);
            Shell.Click(intruder);
            Assert.True(Play.Heard("good"));
            Assert.True(Host.RunUntil(() => game._asked == round, 10));
            Host.Run(2);
        }
        Play.AssertEnded();
    }
}
