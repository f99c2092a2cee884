/*
 * Plays the vegetable game's three levels, level n showing n pictures and n name cards, matching
 * each picture to the name card with the same child index; level 2 first tries wrong clicks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VegetableTests
{
    [Fact]
    public void PairsEachPictureWithTheNameOfItsVegetableToTheMovie()
    {
        Play.Open<VegetableGameMain>("game7");
        for (int level = 1; level <= 3; level++)
        {
            Host.Run(0.5f);
            var cards = Object.FindObjectsOfType<ClickableShape>();
            // Level 1 has 2 cards, level 3 has 6.
            Assert.Equal(2 * level, cards.Length);
            var pictures = cards.Where(c => c._targetType == ShapeType.IMAGE).ToList();
            if (level == 2)
            {
                // Wrong: the same card twice, then a name of another vegetable; no card is found.
                Shell.Click(pictures[0].gameObject);
                Shell.Click(pictures[0].gameObject);
                Shell.Click(pictures[0].gameObject);
                Shell.Click(cards.First(c => c._targetType == ShapeType.NAME && c.CurrentChildIndex != pictures[0].CurrentChildIndex).gameObject);
                // No Heard call has cleared the log in this test, so these are all the wrong
                // sounds since it opened.
                Assert.Equal(2, Play.Lines("[sound] wrong").Count);
                Assert.DoesNotContain(cards, c => c.Found);
                Host.Run(1);
            }
            foreach (var picture in pictures)
            {
                // The matching name card is the NAME card at the picture's child index.
                var name = cards.Single(c => c._targetType == ShapeType.NAME && c.CurrentChildIndex == picture.CurrentChildIndex);
                Shell.Click(picture.gameObject);
                Shell.Click(name.gameObject);
                // Right: the vegetable is named, its picture turns to colour and its name card goes.
                Assert.Equal(picture.CurrentChild.name, Play.Lines("[sound] ").Last());
                Assert.Equal("colour", picture.TempSequence.CurrentChild.name);
                Assert.False(name.gameObject.activeSelf);
                Host.Run(1);
            }
        }
        Play.AssertEnded();
    }
}
