using System.Linq;
using UnityEngine;
using Xunit;

public class KidsCleanUpTests
{
    [Fact]
    public void FourKidsAreCleanedToolByToolAndTheGameEndsInTheMovie()
    {
        var game = Play.Open<KidsCleanUpGame>("game12");
        // The number of dirts each of the four kids has, in order.
        var dirts = new[] { 1, 2, 3, 3 };
        for (int round = 0; round < dirts.Length; round++)
        {
            var kid = Object.FindObjectsOfType<Kid>().Single();
            Assert.Equal(dirts[round], kid._cleanerTypes.Length);
            // Each kid starts with every tool back on the default material, so the grey from a
            // wrong tap does not carry over.
            Assert.All(game._cleanUpShapes, t => Assert.Same(game._defMaterial, t.GetComponent<SpriteRenderer>().material));
            if (round == 0)
            {
                // A wrong tool is greyed and tilted, and sounds once for this kid.
                var wrong = game._cleanUpShapes.Where((t, i) => !kid._cleanerTypes.Contains((CleanerType)i)).First();
                Shell.Click(wrong);
                Assert.True(Play.Heard("bad"));
                Shell.Click(wrong);
                Assert.False(Play.Heard("bad"));
                Host.Run(0.3f);
                Assert.Same(game._grayMaterial, wrong.GetComponent<SpriteRenderer>().material);
                // DeltaAngle maps a z of 350 to -10, so a tilt either way measures 10, compared to
                // one decimal place.
                Assert.Equal(10, Mathf.Abs(Mathf.DeltaAngle(0, wrong.transform.eulerAngles.z)), 1);
            }
            for (int d = 0; d < kid._cleanerTypes.Length; d++)
            {
                var type = kid._cleanerTypes[d];
                if (round == 1 && d == 1)
                {
                    // A tool already used on this kid counts as wrong.
                    Shell.Click(game._cleanUpShapes[(int)kid._cleanerTypes[0]]);
                    Assert.True(Play.Heard("bad"));
                }
                var dirt = kid._dirtsOriginal[(int)type];
                Shell.Click(game._cleanUpShapes[(int)type]);
                Assert.True(Play.Heard("good"));
                Host.Run(1.2f);
                // A cleaned spot is hidden and the hair shows clean (the last kid's end leaves the scene).
                if (round < dirts.Length - 1)
                    Assert.True(type == CleanerType.HAIR ? dirt.transform.GetChild(1).gameObject.activeSelf : !dirt.activeSelf);
            }
            Host.Run(3.5f);
        }
        Play.AssertEnded();
    }
}
