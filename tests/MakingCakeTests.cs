/*
 * Drives the cake game: a helper opens game6 and picks one shape on each of the first three
 * levels, and both tests then use the fourth level, pressing check at once or after stacking two
 * toppings, and expect the game to end.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class MakingCakeTests
{
    /// <summary>Picks the i-th shape of each level i before the toppings: each layer sits on the first level's pick.</summary>
    static MakingCakeGame PlayToToppings()
    {
        var game = Play.Open<MakingCakeGame>("game6");
        for (int i = 0; i < 3; i++)
        {
            var level = game._cakeLevels[i];
            Shell.Click(level._shapes[i]);
            // Heard clears the captured log, so each pass sees only the click from its own pick.
            Assert.True(Play.Heard("click"));
            Host.Run(3);
            Assert.Equal(0, level._cakeSequence.CurrentChildIndex);
            if (i > 0)
                Assert.Equal(i, level._cakeSequence.CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex);
        }
        return game;
    }

    [Fact]
    public void CheckingBeforeAnyToppingStillFinishesTheCake()
    {
        var game = PlayToToppings();
        Shell.Click(game._cakeLevels[3]._checkButton);
        Assert.True(game._effectsContainer.activeSelf);
        Play.AssertEnded();
    }

    [Fact]
    public void ToppingsStackUntilTheCheckButton()
    {
        var game = PlayToToppings();
        var level = game._cakeLevels[3];
        Shell.Click(level._shapes[0]);
        Host.Run(1.5f);
        Shell.Click(level._shapes[1]);
        Host.Run(1.5f);
        Assert.Equal(new[] { false, false, true }, level._shapes.Select(s => s.activeSelf));
        var stacked = Object.FindObjectsOfType<ObjectSequence>().Where(s => s.name == "round topping(Clone)");
        // Sorted, so stacking order does not matter.
        Assert.Equal(new[] { "candle topping", "cherry topping" }, stacked.Select(s => s.CurrentChild.name).OrderBy(n => n));
        Shell.Click(level._checkButton);
        Play.AssertEnded();
    }
}
