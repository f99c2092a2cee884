using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class FruitRoomTests
{
    [Fact]
    public void PlaysEachFruitToTheEnd()
    {
        var crates = Play.Open<FruitRoomGame>("game1")._crates;
        for (int round = 0; round < crates[0].transform.childCount; round++)
        {
            // The player listens to the name (the fruit fades in meanwhile); the fruit asked is the
            // newest one, each spawned right of the last.
            Host.Run(1);
            var fruit = Host.SceneObjects().Last(go => go.name == "fruit(Clone)").GetComponent<ObjectSequence>();
            var right = crates.First(c => c.CurrentChildIndex == fruit.CurrentChildIndex);
            if (round == 0)
            {
                var wrong = crates.First(c => c != right).CurrentChild;
                Shell.Click(wrong);
                Assert.True(Play.Heard("wrong"));
                Assert.Equal("gray", wrong.GetComponent<SpriteRenderer>().material.name);
            }
            Shell.Click(right.CurrentChild);
            Assert.True(Play.Heard(fruit.CurrentChild.name + "s"));
            Host.Run(0.6f);
            Assert.Equal(Color.white, fruit.CurrentChild.GetComponent<SpriteRenderer>().color);
        }
        Play.AssertEnded();
    }
}
