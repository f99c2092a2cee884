/*
 * Drives the stuffed-animal claw game to its end: each wave the test reads which clip was asked,
 * taps the animal of that name and, through Catch, waits for the claw to carry it off before the
 * next wave. The second test first cuts each wave to two animals over twelve waves, so every wave
 * must still hold the animal named.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CatchStuffedTests
{
    [Fact]
    public void TheClawCatchesEachAnimalNamedAndTheGameEndsInTheMovie()
    {
        var game = Play.Open<CatchTheStuffedAnimal>("game13");
        var clips = game._stuffedAnimalsAudioClips;
        for (int wave = 0; wave < game._rounds; wave++)
        {
            var name = clips[Play.Asked(clips)].name;
            if (wave == 0)
            {
                // A wrong animal is greyed and sounds once.
                var wrong = Shell.Find(clips.First(c => c.name != name).name);
                Shell.Click(wrong);
                Assert.True(Play.Heard("bad"));
                Shell.Click(wrong);
                // A second tap on the same wrong animal must make no new bad sound.
                Assert.False(Play.Heard("bad"));
                Assert.Same(game._grayscaleMaterial, wrong.GetComponent<SpriteRenderer>().material);
            }
            Catch(game, Shell.Find(name));
        }
        Play.AssertEnded();
    }

    [Fact]
    public void WithTwoAnimalsAWaveStillHoldsTheOneNamed()
    {
        var game = Play.Open<CatchTheStuffedAnimal>("game13");
        game._animalsCount = 2;
        game._rounds = 12;
        var clips = game._stuffedAnimalsAudioClips;
        for (int wave = 0; wave < game._rounds; wave++)
            Catch(game, Shell.Find(clips[Play.Asked(clips)].name));
        Play.AssertEnded();
    }

    static void Catch(CatchTheStuffedAnimal game, GameObject animal)
    {
        Shell.Click(animal);
        Assert.True(Play.Heard("good"));
        Assert.True(game._claw._catching);
        // The claw lifts the animal away; the next wave comes once it is free again.
        Assert.True(Host.RunUntil(() => !game._claw._catching, 10));
        // A destroyed GameObject converts to false, so this checks that the caught animal was
        // destroyed once the claw is free.
        Assert.False(animal);
        Host.Run(0.5f);
    }
}
