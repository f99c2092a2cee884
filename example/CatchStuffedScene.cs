/*
 * Builds the claw-game scene: one voice clip and one clickable sprite per animal share the Animals
 * order, with four spawn spots and a claw made of two halves.
 */
using UnityEngine;

/// <summary>
/// game13: a stuffed animal is named aloud; the player clicks it and the claw catches it, four waves.
/// </summary>
public static class CatchStuffedScene
{
    static readonly string[] Animals = { "bear", "bunny", "elephant", "monkey" };

    public static void Build()
    {
        var game = Make.Obj<CatchTheStuffedAnimal>("game");
        game._goodFXClip = Make.Audio("good");
        game._badFXClip = Make.Audio("bad");
        game._stuffedAnimalsAudioClips = Make.Audios(Animals);
        game._grayscaleMaterial = Make.Mat("grayscale");
        game._relistenButton = Make.Sprite("relisten", null, -7, 3);
        game._rounds = 4;
        // The animal sequence hangs under a prefab root, so it stays out of the scene; its
        // children follow Animals, as the clips do.
        game._stuffedAnimalPrefab = Make.Seq("animal", Make.Prefab("animals").transform, 0, 0, Animals);
        game._spawnPositions = new Transform[4];
        // Spots sit 3 apart on y = -3: i = 0..3 gives x = -4.5, -1.5, 1.5, 4.5, centred on 0.
        for (int i = 0; i < 4; i++)
            game._spawnPositions[i] = Make.Obj("spawn", null, i * 3 - 4.5f, -3).transform;
        var claw = Make.Obj<Claw>("claw");
        claw._leftClaw = Make.Obj<SpriteRenderer>("left", claw.transform, -0.5f, -0.5f).transform;
        claw._rightClaw = Make.Obj<SpriteRenderer>("right", claw.transform, 0.5f, -0.5f).transform;
        claw._speed = 2;
        claw._min = -6;
        claw._max = 6;
        claw._y = -3;
        claw._catchSpeed = 0.5f;
        claw.distance = 4;
        claw.time = 1;
        game._claw = claw;
    }
}
