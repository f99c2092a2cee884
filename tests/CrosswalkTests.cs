/*
 * Tests the crosswalk game through Waiting, which finds an animal held still and the crossing
 * within 3.5 units of it. The first test taps each waiting crossing's light until 30 s pass with
 * nothing to tap; the second puts a car just ahead of a released animal and checks that the animal
 * waits behind it until the car is moved away.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CrosswalkTests
{
    /// <summary>The crossing where a held animal waits for a tap, if any.</summary>
    static Crosswalk Waiting()
    {
        var animal = Object.FindObjectsOfType<Animal>().FirstOrDefault(a => a._moveSpeed == 0 && !a._canMove);
        return animal == null ? null : Object.FindObjectsOfType<Crosswalk>()
            .FirstOrDefault(c => Vector3.Distance(animal.transform.position, c.transform.position) < 3.5f);
    }

    [Fact]
    public void PlaysThroughWithATapOnRed()
    {
        var log = Play.Open("game11");
        int wrong = 0, right = 0;
        Crosswalk crosswalk = null;
        // A waiting crossing qualifies if its light is green, or in any state while no wrong tap
        // has been made, so at most one red tap happens; the loop ends when RunUntil times out.
        while (Host.RunUntil(() => (crosswalk = Waiting()) != null && (crosswalk._state == CrosswalkState.GREEN || wrong == 0), 30))
        {
            var red = crosswalk._state == CrosswalkState.RED;
            // The log length before the tap, so that only output written by this tap is searched.
            var heard = log.ToString().Length;
            Shell.Click(crosswalk._lights[0].CurrentChild);
            Assert.Contains(red ? "bad" : "good", log.ToString().Substring(heard));
            if (red)
                wrong++;
            else
                right++;
        }
        // Two animals cross level1's road; level2's one animal stops again at its second crossing.
        Assert.Equal(1, wrong);
        Assert.Equal(4, right);
        Play.AssertEnded();
    }

    [Fact]
    public void AnimalStopsForACarInFrontThatStandsOnGreen()
    {
        Play.Open("game11");
        Host.RunUntil(() => Waiting()?._state == CrosswalkState.GREEN, 20);
        var crosswalk = Waiting();
        var animal = Object.FindObjectsOfType<Animal>()[0];
        Shell.Click(crosswalk._lights[0].CurrentChild);
        var at = animal.transform.position;
        var car = Object.Instantiate(crosswalk._carPrefab);
        var spot = new GameObject("spot").transform;
        // The spot is 1.2 units from the animal toward the crossing, right in the animal's path.
        spot.position = Vector3.MoveTowards(at, crosswalk.transform.position, 1.2f);
        car.Move(spot, crosswalk, true);
        Host.Run(1);
        // Its front sensor stops it at once; the car stands while the light is green.
        Assert.True(Vector3.Distance(at, animal.transform.position) < 0.3f);
        Assert.Equal(spot.position, car.transform.position);
        car.transform.position += Vector3.up * 4;
        Host.Run(0.5f);
        Assert.True(Vector3.Distance(at, animal.transform.position) > 1);
    }
}
