using System.Linq;
using UnityEngine;
using Xunit;

public class KidsCleanUpTests
{
    [Fact]
    public void FourKidsAreCleanedToolByToolAndTheGameEndsInTheMovie()
    {
        var log = G10Play.Open("game12");
        var game = Object.FindObjectsOfType<KidsCleanUpGame>()[0];
        var dirts = new[] { 1, 2, 3, 3 };
        for (int round = 0; round < dirts.Length; round++)
        {
            var kid = Object.FindObjectsOfType<Kid>().Single();
            Assert.Equal(dirts[round], kid._cleanerTypes.Length);
            Assert.All(game._cleanUpShapes, t => Assert.Same(game._defMaterial, t.GetComponent<SpriteRenderer>().material));
            if (round == 0)
            {
                // A wrong tool is greyed and tilted, and sounds once for this kid; so does a tool already used.
                var wrong = game._cleanUpShapes.Where((t, i) => !kid._cleanerTypes.Contains((CleanerType)i)).First();
                Shell.Click(wrong);
                Shell.Click(wrong);
                Host.Run(0.3f);
                Assert.Same(game._grayMaterial, wrong.GetComponent<SpriteRenderer>().material);
                Assert.Equal(10, Mathf.Abs(Mathf.DeltaAngle(0, wrong.transform.eulerAngles.z)), 1);
                Assert.Equal(1, G10Play.Count(log, "[sound] bad"));
            }
            for (int d = 0; d < kid._cleanerTypes.Length; d++)
            {
                var type = kid._cleanerTypes[d];
                if (round == 1 && d == 1)
                {
                    Shell.Click(game._cleanUpShapes[(int)kid._cleanerTypes[0]]);
                    Assert.Equal(2, G10Play.Count(log, "[sound] bad"));
                }
                var dirt = kid._dirtsOriginal[(int)type];
                Shell.Click(game._cleanUpShapes[(int)type]);
                Host.Run(1.2f);
                Assert.True(type == CleanerType.HAIR ? dirt.transform.GetChild(1).gameObject.activeSelf : !dirt.activeSelf);
            }
            Host.Run(3.5f);
        }
        G10Play.AssertEnds(log);
    }
}
