/*
 * Plays the vehicle game for _rounds + 1 passes, answering each question on the road with the
 * bubble whose child index matches and, on the first question, trying a wrong bubble first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleTypeTests
{
    [Fact]
    public void PlaysEachPassToTheEnd()
    {
        var game = Play.Open<VehicleTypeGame>("game3");
        // A third pass drives each type's variant of the first pass again.
        game._rounds = 2;
        var road = game._roadIndicator;
        // Each type is asked once a pass, for _rounds + 1 passes.
        for (int q = 0; q < road.transform.childCount * (game._rounds + 1); q++)
        {
            Assert.True(Host.RunUntil(() => road.gameObject.activeSelf, 6));
            var right = game._answerBubbles.First(b => b.CurrentChildIndex == road.CurrentChildIndex);
            if (q == 0)
            {
                var wrong = game._answerBubbles.First(b => b != right);
                Shell.Click(wrong.gameObject);
                Assert.True(Play.Heard("wrong"));
                Assert.All(wrong.GetComponentsInChildren<SpriteRenderer>(), s => Assert.Equal("gray", s.material.name));
            }
            Shell.Click(right.gameObject);
            // Heard clears the log, so this good is from this click alone.
            Assert.True(Play.Heard("good"));
            Assert.Equal(road.CurrentChildIndex, game._animatedVehicle.CurrentChildIndex);
        }
        Play.AssertEnded();
    }
}
