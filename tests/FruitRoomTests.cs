using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class FruitRoomTests
{
    [Fact]
    public void PlaysEachFruitToTheEnd()
    {
        var log = G1Play.Start("game1");
        var crates = Object.FindObjectsOfType<FruitRoomGame>()[0]._crates;
        for (int round = 0; round < crates[0].transform.childCount; round++)
        {
            // The fruit asked is the newest one, each spawned right of the last.
            var fruit = Host.SceneObjects().Last(go => go.name == "fruit(Clone)").GetComponent<ObjectSequence>();
            var right = crates.First(c => c.CurrentChildIndex == fruit.CurrentChildIndex);
            if (round == 0)
            {
                var wrong = crates.First(c => c != right).CurrentChild;
                G1Play.ClickWrong(log, wrong);
                Assert.Equal("gray", wrong.GetComponent<SpriteRenderer>().material.name);
            }
            Shell.Click(right.CurrentChild);
            Assert.Contains(fruit.CurrentChild.name + "s", log.ToString());
            Host.Run(1.5f);
        }
        G1Play.AssertEnded(log);
    }
}
