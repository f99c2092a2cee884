using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class TheCraftTests
{
    [Fact]
    public void GivingEachCharacterTheToolAskedForEndsTheGame()
    {
        // Over a few games, each character's tools show up as a wrong tool, not only the first three's.
        var wrongOwners = new HashSet<int>();
        for (int run = 0; run < 5; run++)
        {
            var game = Play.Open<TheCraftGame>("game5");
            var asked = new List<int>();
            while (asked.Count < game._soundDefinitions.Count)
            {
                int asker = game._characterSequence.CurrentChildIndex;
                Assert.DoesNotContain(asker, asked);
                asked.Add(asker);
                // Only one slot holds the asker's tools, and it shows the variant that the bubble asks for.
                var right = Assert.Single(game._toolsSequence, s => s.CurrentChildIndex == asker);
                var tool = right.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name;
                Assert.Equal(tool + "?", game._bubbleSequence.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name);
                wrongOwners.UnionWith(game._toolsSequence.Where(s => s != right).Select(s => s.CurrentChildIndex));
                var wrong = game._toolsSequence.First(s => s != right);
                Shell.Click(wrong.gameObject);
                Assert.True(Play.Heard("bad"));
                Assert.Equal("grayscale", wrong.GetComponent<SpriteRenderer>().material.name);
                Shell.Click(right.gameObject);
                Assert.True(Play.Heard("good"));
                Assert.False(wrong.gameObject.activeSelf);
                Host.Run(3);
            }
            Play.AssertEnded();
        }
        Assert.Equal(4, wrongOwners.Count);
    }
}
