using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// game9, AnimalRecognizesBySound: a voice (the clip has the animal's name) plays, and the player
/// clicks every shape that shows that animal. Each level prefab plays twice.
/// </summary>
public static class AnimalRecognizesScene
{
    static readonly string[] Animals = { "cat", "dog", "cow", "duck" };

    public static void Build()
    {
        var game = Make.Obj<AnimalRecognizesBySound>("game");
        game._goodFXClip = Make.Audio("right");
        game._badFXClip = Make.Audio("wrong");
        game._fireworks = Make.Fireworks();
        game._relistenButton = Make.Sprite("relisten", null, -8, 4.5f);
        Make.Anim(game._relistenButton, Make.Clip("sound", 1));
        game._animalsClips = Make.Audios(Animals);
        var stars = Make.Effect("stars");
        var grey = Make.Mat("grayscale");
        game.recognizesLevels = new[] { Level("level1", 3, 1, stars, grey), Level("level2", 3, 2, stars, grey) };
    }

    /// <summary>A prefab of shapes of growing sizes, each a sequence of the animals in the order of the clips.</summary>
    static RecognizesLevel Level(string name, int shapes, int targets, ParticleSystemCleaner stars, Material grey)
    {
        var level = Make.Prefab(name).AddComponent<RecognizesLevel>();
        level._starsEffect = stars;
        level._grayScaleMaterial = grey;
        level._correctColor = Color.green;
        level._goodAnimalsCount = targets;
        level._animalShapes = new ObjectSequence[shapes];
        for (int i = 0; i < shapes; i++)
        {
            level._animalShapes[i] = Make.Sprite("shape" + (i + 1), level.transform, i * 3 - 3, 0, 2).AddComponent<ObjectSequence>();
            level._animalShapes[i].transform.localScale = Vector3.one * (1 + i * 0.2f);
            foreach (var animal in Animals)
                Make.Obj<SpriteRenderer>(animal, level._animalShapes[i].transform);
        }
        return level;
    }
}
