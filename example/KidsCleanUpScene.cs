/*
 * Builds the clean-up scene: a kid prefab with a boy and a girl, each with four dirt spots and a
 * hidden animated cleaner on each spot, and four clickable tools in a row below. Dirt, cleaner and
 * tool share each index.
 */
using UnityEngine;

/// <summary>
/// game12: a kid shows dirt; the player clicks the tool that cleans each spot, four kids in turn.
/// </summary>
public static class KidsCleanUpScene
{
    // Dirts, their cleaners and the tools, all in CleanerType order: HAIR, HAND_WASH, NOSE_WIPE, TEETH_WASH.
    static readonly string[] Dirts = { "hair", "hands", "nose", "teeth" };
    static readonly string[] Tools = { "comb", "soap", "tissue", "toothbrush" };

    public static void Build()
    {
        var game = Make.Obj<KidsCleanUpGame>("game");
        game._goodFXClip = Make.Audio("good");
        game._badFXClip = Make.Audio("bad");
        game._clickGoodEffect = Make.Effect("stars");
        game._clickBadEffect = Make.Effect("poof");
        game._grayMaterial = Make.Mat("gray");
        game._kidPrefab = Make.Looks("kid", Make.Prefab("kids").transform, 0, 1, "boy", "girl");
        foreach (var body in game._kidPrefab.children)
        {
            var kid = body.AddComponent<Kid>();
            var hair = Make.Looks("hair", body.transform, 0, 2, "dirty", "clean");
            // Hair is the only dirt with two looks; index 1 is the child named clean.
            hair.setCurrentChildIndex(1);
            kid._dirts = new GameObject[4];
            var cleaners = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // The hands spot sits 1.5 to the right, and the others sit at x = 0. Spots step
                // down from y = 2 by 0.5, so i = 0..3 gives y = 2, 1.5, 1, 0.5, and each cleaner
                // shares its dirt's spot.
                float x = i == 1 ? 1.5f : 0, y = 2 - i * 0.5f;
                kid._dirts[i] = i == 0 ? hair.gameObject : Make.Obj<SpriteRenderer>(Dirts[i], body.transform, x, y).gameObject;
                cleaners[i] = Make.Obj(Dirts[i] + "Cleaner", body.transform, x, y);
                Make.Anim(cleaners[i], Make.Clip("clean", 1));
                cleaners[i].SetActive(false);
            }
            kid._hairCleaner = cleaners[0];
            kid._handCleaner = cleaners[1];
            kid._noseCleaner = cleaners[2];
            kid._teethCleaner = cleaners[3];
        }
        game._cleanUpShapes = new GameObject[4];
        for (int i = 0; i < 4; i++)
            game._cleanUpShapes[i] = Make.Sprite(Tools[i], null, i * 3 - 4.5f, -3.5f);
        // _defMaterial is read from the first tool's renderer once all four tools are made.
        game._defMaterial = game._cleanUpShapes[0].GetComponent<SpriteRenderer>().material;
    }
}
