using System.Linq;
using UnityEngine;
using Xunit;

public class BodyPartsTests
{
    [Fact]
    public void PutsEachNamedPartOnTheBodyToTheMovie()
    {
        var game = Play.Open<BodyPartsGame>("game8");
        for (int asked = 1; asked <= 6; asked++)
        {
            Assert.True(Host.RunUntil(() => Play.Lines("Ask: ").Count == asked, 5));
            Host.Run(1.5f);
            var parts = game._currentLevel._clickableParts;
            int right = System.Array.FindIndex(parts, p => p.name == Play.Lines("Ask: ").Last());
            if (asked == 1)
            {
                // Wrong: another part sounds wrong and stays; relisten names the part again.
                Shell.Click(parts[(right + 1) % 3]);
                Assert.Single(Play.Lines("[sound] wrong"));
                Assert.True(parts[(right + 1) % 3].activeSelf);
                Shell.Execute("click relisten");
                Assert.Equal(2, Play.Lines("[sound] " + parts[right].name).Count);
            }
            // Right: a good sound, and the part's twin shows on the body.
            Shell.Click(parts[right]);
            Assert.Equal(asked, Play.Lines("[sound] right").Count);
            Assert.True(game._currentLevel._disabledParts[right].activeSelf);
        }
        Play.AssertEnded();
    }
}
