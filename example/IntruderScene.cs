using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// IntruderGame: an insect prefab whose children are the kinds, four screen positions in a row and a poof.
/// </summary>
public static class IntruderScene
{
    public static void Build()
    {
        var game = Make.Obj<IntruderGame>("game");
        game._goodFXClip = Make.Audio("good");
        game._badFXClip = Make.Audio("bad");
        game._poofEffect = Make.Effect("poof");
        game._grayScaleMaterial = Make.Mat("grayscale");
        game._toAsk = 3;
        game._insectPrefab = Make.Prefab("insect").AddComponent<ObjectSequence>();
        foreach (var kind in new[] { "ladybug", "bee", "ant", "butterfly" })
            Make.Sprite(kind, game._insectPrefab.transform);
        game._screenPositions = new Transform[4];
        for (int i = 0; i < 4; i++)
            game._screenPositions[i] = Make.Obj("spot" + (i + 1), null, i * 3 - 4.5f, 0).transform;
    }
}
