/*
 * Plays the recognize-by-sound game from opening until its fireworks show, one level per pass:
 * each pass picks out the shapes showing the selected animal, checks relisten and one wrong tap,
 * taps every target and waits for the next level, and the order of level clones played is checked
 * at the end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnimalRecognizesTests
{
    [Fact]
    public void FindsTheHeardAnimalInEveryLevelPrefabTwiceToTheMovie()
    {
        var game = Play.Open<AnimalRecognizesBySound>("game9");
        var played = new List<string>();
        while (!game._fireworks.activeSelf)
        {
            var level = game.GetComponentInChildren<RecognizesLevel>();
            played.Add(level.name);
            var targets = level._animalShapes.Where(s => s.CurrentChildIndex == level.SelectedAnimalIndex).ToList();
            Assert.Equal(level._goodAnimalsCount, targets.Count);
            Shell.Execute("click relisten");
            Assert.Equal(targets[0].CurrentChild.name, Play.Lines("[sound] ").Last());
            // Wrong: a bad sound, and the shape turns grey.
            var other = level._animalShapes.Except(targets).First();
            Shell.Click(other.gameObject);
            // There is one wrong tap per pass, so the count of wrong sounds equals the passes so
            // far, for example 3 on the third level.
            Assert.Equal(played.Count, Play.Lines("[sound] wrong").Count);
            Assert.Equal(level._grayScaleMaterial, other.GetComponent<SpriteRenderer>().material);
            foreach (var target in targets)
                Shell.Click(target.gameObject);
            Host.Run(3);
        }
        Assert.Equal(new[] { "level1(Clone)", "level1(Clone)", "level2(Clone)", "level2(Clone)" }, played);
        Play.AssertEnded();
    }
}
