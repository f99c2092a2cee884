/*
 * Builds the craft game's scene objects and wires them into a TheCraftGame. After the shared
 * clips, effects, materials and the three containers, it loops over the four characters. At step c
 * it adds a character child, a bubble entry, one tool entry in each slot and a sound definition.
 * So index c in the character sequence, the bubble sequence, every tool slot and _soundDefinitions
 * all refer to Characters[c], and within each of these the two tools keep the order of Tools[c].
 */
using System.Collections.Generic;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// TheCraftGame: four characters who each ask for one of their two tools, a bubble showing the tool
/// asked for, and three tool slots.
/// </summary>
public static class TheCraftScene
{
    static readonly string[] Characters = { "carpenter", "painter", "baker", "gardener" };
    /// <summary>
    /// Row c holds the two tools of Characters[c], so both arrays must keep equal length and
    /// matching order.
    /// </summary>
    static readonly string[][] Tools = { new[] { "hammer", "saw" }, new[] { "brush", "roller" }, new[] { "whisk", "spoon" }, new[] { "rake", "shovel" } };

    public static void Build()
    {
        var game = Make.Obj<TheCraftGame>("game");
        game._goodFXClip = Make.Audio("good");
        game._badFXClip = Make.Audio("bad");
        game._toolsClips = new AudioClip[0];
        game._starsFX = Make.Effect("stars");
        game._hoverColor = new Color(1, 1, 0.6f);
        game._grayscaleMaterial = Make.Mat("grayscale");
        game._defaultMaterial = Make.Mat("default");
        game._characterSequence = Make.Obj<ObjectSequence>("character", null, -5, 2);
        game._relistenButton = Make.Sprite("relisten", null, -5, 0);
        game._bubbleSequence = Make.Obj<ObjectSequence>("bubble", null, -1, 3);
        game._soundDefinitions = new List<SoundDefinition>();
        game._toolsSequence = new ObjectSequence[3];
        for (int i = 0; i < 3; i++)
            game._toolsSequence[i] = Make.Sprite("tool" + (i + 1), null, i * 3 - 3, -2, 2).AddComponent<ObjectSequence>();
        for (int c = 0; c < Characters.Length; c++)
        {
            var who = Make.Obj<SpriteRenderer>(Characters[c], game._characterSequence.transform).gameObject;
            Make.Anim(who, Make.Clip("idle", 1), Make.Clip("talk", 1));
            who.AddComponent<CraftCharacter>();
            Make.Looks(Characters[c] + " asks", game._bubbleSequence.transform, 0, 0, System.Array.ConvertAll(Tools[c], t => t + "?"));
            foreach (var slot in game._toolsSequence)
                Make.Looks(Characters[c] + " tools", slot.transform, 0, 0, Tools[c]);
            game._soundDefinitions.Add(new SoundDefinition
            {
                _characterName = Characters[c],
                _definitionClips = System.Array.ConvertAll(Tools[c], t => Make.Audio(Characters[c] + ": the " + t + ", please", 2))
            });
        }
    }
}
