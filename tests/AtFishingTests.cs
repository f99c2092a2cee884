using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class AtFishingTests
{
    static ObjectSequence[] Fishes()
    {
        return Object.FindObjectsOfType<Fish>().Select(f => f.GetComponent<ObjectSequence>()).ToArray();
    }

    /// <summary>The side of the fish that the game asks for by name: side 0 is the right one.</summary>
    static ObjectSequence AskedSide(AtFishingGame game)
    {
        var asked = Fishes().Single(f => f.CurrentChild.name == Play.Lines("Ask: ").Last());
        return game._clickableSides[asked.transform.position.x > 0 ? 0 : 1];
    }

    static int FishIn()
    {
        return Fishes().Count(f => Mathf.Abs(f.transform.position.x) == 6.5f);
    }

    [Fact]
    public void PlaysEachFishToTheEnd()
    {
        Play.Open("game2");
        var game = Object.FindObjectsOfType<AtFishingGame>()[0];
        var right = AskedSide(game);
        // A click before the fish have swum in does nothing.
        Shell.Click(right.gameObject);
        Assert.Empty(Play.Lines("Correct!"));
        // Quick taps on the right side from the first fish's arrival until the ship has turned: the
        // round's one answer is taken once both fish are in.
        Assert.True(Host.RunUntil(() => FishIn() > 0, 2));
        for (float t = 0; t < 2.5f; t += Shell.ActTime)
            Shell.Click(right.gameObject);
        Assert.Single(Play.Lines("Correct!"));
        for (int round = 1; round < game._fishPrefab.transform.childCount; round++)
        {
            // The ship turns (2 s), then the next pair swims in.
            Host.Run(4);
            right = AskedSide(game);
            Shell.Click(game._clickableSides.Single(s => s != right).gameObject);
            Assert.True(Play.Heard("wrong"));
            Shell.Click(right.gameObject);
            Assert.True(Play.Heard("good"));
            Assert.Equal(0, right.CurrentChildIndex);
        }
        Play.AssertEnded();
    }
}
