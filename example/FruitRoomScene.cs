using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// FruitRoomGame: a fruit appears at the top and its name is spoken; the player clicks the crate that
/// shows that fruit. Crates, fruit prefab and voice clips share one order of fruit kinds.
/// </summary>
public static class FruitRoomScene
{
    static readonly string[] Fruits = { "apple", "banana", "pear", "plum" };

    public static void Build()
    {
        var game = Make.Obj<FruitRoomGame>("game");
        game._fruitAudioClips = Make.Audios(Fruits);
        game._pluralFruitAudioClips = Make.Audios(System.Array.ConvertAll(Fruits, f => f + "s"));
        game._badFXClip = Make.Audio("wrong");
        game._relistenButton = Make.Sprite("relisten", null, -8.5f, 4.5f);
        game._fireworksHolder = Make.Fireworks();
        game._spawnEffect = Make.Effect("spawn");
        game._starsFX = Make.Effect("stars");
        game._grayMaterial = Make.Mat("gray");
        game._defaultMaterial = Make.Mat("default");
        game._fruitPrefab = Make.Prefab("fruit").AddComponent<ObjectSequence>();
        foreach (var fruit in Fruits)
            Make.Obj<SpriteRenderer>(fruit, game._fruitPrefab.transform);
        game._crates = new ObjectSequence[3];
        for (int i = 0; i < 3; i++)
        {
            var crate = game._crates[i] = Make.Seq("crate" + (i + 1), null, i * 5 - 5, -2.5f, Fruits);
            for (int f = 0; f < Fruits.Length; f++)
                Make.Obj<SpriteRenderer>("border", crate.transform.GetChild(f)).gameObject.SetActive(false);
        }
    }
}
