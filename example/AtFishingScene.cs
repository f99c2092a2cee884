using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// AtFishingGame: two fish swim in, one on each side, and a fish's name is spoken; the player clicks
/// the side (right or left) of that fish. The ship turns to it, the fish jumps and the next pair comes.
/// </summary>
public static class AtFishingScene
{
    static readonly string[] Fishes = { "goldfish", "catfish", "swordfish" };

    public static void Build()
    {
        var game = Make.Obj<AtFishingGame>("game");
        game._fishAudioClips = Make.Audios(Fishes);
        game._goodFXClip = Make.Audio("good");
        game._badFXClip = Make.Audio("wrong");
        game._relistenButton = Make.Sprite("relisten", null, -8.5f, 4.5f);
        game._fireworksHolder = Make.Fireworks();
        game._starsEffect = Make.Effect("stars");
        var ship = game._shipController = Make.Obj<Ship>("ship", null, 0, 1);
        ship.gameObject.AddComponent<SpriteRenderer>();
        // The idle clip comes first: an animator plays its first clip when enabled.
        ship._animator = Make.Anim(ship.gameObject, Make.Clip("shipidle", 1),
            Make.Clip("right", 2, "OnShipTurnDone"), Make.Clip("left", 2, "OnShipTurnDone"));
        // The jump (right, then left) ends before the ship's turn, which brings the next fish; Fish.Jump
        // enables the animator.
        var fish = Make.Prefab("fish");
        game._fishPrefab = fish.AddComponent<ObjectSequence>();
        fish.AddComponent<Fish>();
        Make.Anim(fish, Make.Clip("jumpright", 1, "OnJumpComplete"), Make.Clip("jumpleft", 1, "OnJumpComplete")).enabled = false;
        foreach (var name in Fishes)
            Make.Anim(Make.Obj<SpriteRenderer>(name, fish.transform).gameObject, Make.Clip("swim", 1));
        // Side 0 is the right one; child 0 is its picked look, child 1 its plain look.
        game._clickableSides = new[]
        {
            Make.Seq("right", null, 6.5f, -2.5f, "picked", "water"),
            Make.Seq("left", null, -6.5f, -2.5f, "picked", "water")
        };
    }
}
