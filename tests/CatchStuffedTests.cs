using System.Linq;
using UnityEngine;
using Xunit;

public class CatchStuffedTests
{
    [Fact]
    public void TheClawCatchesEachAnimalNamedAndTheGameEndsInTheMovie()
    {
        var log = G10Play.Open("game13");
        var game = Object.FindObjectsOfType<CatchTheStuffedAnimal>()[0];
        var clips = game._stuffedAnimalsAudioClips;
        for (int wave = 0; wave <= game._rounds; wave++)
        {
            var name = clips[G10Play.Heard(clips)].name;
            if (wave == 0)
            {
                // A wrong animal is greyed and sounds once.
                var wrong = Shell.Find(clips.First(c => c.name != name).name);
                Shell.Click(wrong);
                Shell.Click(wrong);
                Assert.Same(game._grayscaleMaterial, wrong.GetComponent<SpriteRenderer>().material);
                Assert.Equal(1, G10Play.Count(log, "[sound] bad"));
            }
            var animal = Shell.Find(name);
            Shell.Click(animal);
            Assert.Equal(wave + 1, G10Play.Count(log, "[sound] good"));
            Assert.True(game._claw._catching);
            // The claw lifts the animal away; the next wave comes once it is free again.
            Assert.True(Host.RunUntil(() => !game._claw._catching, 10));
            Assert.False(animal);
            Host.Run(0.5f);
        }
        G10Play.AssertEnds(log);
    }
}
