using System.Linq;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// game11: animals walk along x from _A or _B and cross roads where cars drive along y. Tap the crossing
/// where the animal waits, or its light (green n), while the light shows green.
/// </summary>
public static class CrosswalkScene
{
    public static void Build()
    {
        // The animal faces its local -y; turned a quarter it walks along x, its root collider the front sensor.
        var animal = Make.Prefab("animal");
        animal.transform.localEulerAngles = new Vector3(0, 0, 90);
        animal.AddComponent<ObjectSequence>();
        foreach (var name in new[] { "cat", "dog", "duck" })
        {
            var body = Make.Sprite(name, animal.transform, 0, 0, 1);
            body.tag = "animal";
            Make.Anim(body, Make.Clip("walk", 1));
        }
        Box(animal, 0.5f, 0.5f).offset = new Vector2(0, -0.8f);
        var walker = animal.AddComponent<Animal>();
        walker._frontSensor = animal.transform;
        walker._moveSpeed = 3;

        var car = Make.Prefab("car");
        car.AddComponent<ObjectSequence>();
        foreach (var name in new[] { "bus", "taxi" })
        {
            var body = Make.Sprite(name, car.transform, 0, 0, 1);
            body.tag = "car";
            Box(Make.Obj("distanceSensor", body.transform, 0, -1.2f), 0.5f, 0.5f);
        }
        var driver = car.AddComponent<Car>();
        driver._speed = 8;

        var game = Make.Obj<CrosswalkAnimalsGame>("game");
        game._fireworks = Make.Fireworks(game.transform);
        game._levels = new[] { Level("level1", walker, driver, 2, 0), Level("level2", walker, driver, 1, -3.5f, 3.5f) };
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return box;
    }

    static CrosswalkLevel Level(string name, Animal animal, Car car, int count, params float[] xs)
    {
        var level = Make.Prefab(name).AddComponent<CrosswalkLevel>();
        level._goodFXClip = Make.Audio("good");
        level._badFXClip = Make.Audio("bad");
        level._animalPrefab = animal;
        level._A = Make.Obj("A", level.transform, -10).transform;
        level._B = Make.Obj("B", level.transform, 10).transform;
        level._animalsCount = count;
        level._time = level._repeatRate = 1;
        level._crosswalks = xs.Select((x, i) => Crossing(i + 1, level.transform, x, car)).ToArray();
        return level;
    }

    /// <summary>Crossing n: a road for cars along y, lanes both ways, a light on each side (red n, green n).</summary>
    static Crosswalk Crossing(int n, Transform level, float x, Car car)
    {
        var go = Make.Obj("crosswalk" + n, level, x);
        go.AddComponent<SpriteRenderer>();
        go.tag = "crosswalk";
        Box(go, 2, 3);
        var crosswalk = go.AddComponent<Crosswalk>();
        crosswalk._carPrefab = car;
        crosswalk._vertical = true;
        crosswalk._redTime = 3;
        crosswalk._greenTime = 5;
        crosswalk._time = 0.5f;
        crosswalk._repeatRate = 1;
        crosswalk._carSpawnPoints = new[] { Make.Obj("top", go.transform, -0.5f, 6).transform, Make.Obj("bottom", go.transform, 0.5f, -6).transform };
        crosswalk._lights = new[] { -1, 1 }.Select(side => Make.Seq("light", go.transform, 2 * side, -2.5f * side, "red" + n, "green" + n)).ToArray();
        return crosswalk;
    }
}
