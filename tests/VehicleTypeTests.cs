using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleTypeTests
{
    [Fact]
    public void PlaysEachPassToTheEnd()
    {
        var log = Play.Open("game3");
        var game = Object.FindObjectsOfType<VehicleTypeGame>()[0];
        var road = game._roadIndicator;
        // Each type is asked once a pass, for _rounds + 1 passes.
        for (int q = 0; q < road.transform.childCount * (game._rounds + 1); q++)
        {
            Assert.True(Host.RunUntil(() => road.gameObject.activeSelf, 6));
            var right = game._answerBubbles.First(b => b.CurrentChildIndex == road.CurrentChildIndex);
            if (q == 0)
            {
                var wrong = game._answerBubbles.First(b => b != right);
                G1Play.Click(log, wrong.gameObject, "wrong");
                Assert.All(wrong.GetComponentsInChildren<SpriteRenderer>(), s => Assert.Equal("gray", s.material.name));
            }
            G1Play.Click(log, right.gameObject, "good");
            Assert.Equal(road.CurrentChildIndex, game._animatedVehicle.CurrentChildIndex);
        }
        G1Play.AssertEnded(log);
    }
}
