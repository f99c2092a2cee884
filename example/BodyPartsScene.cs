using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// game8, BodyPartsGame: a voice names a part (its clip has the part's name); clicking that part on
/// the left puts it on the body on the right. Two levels: a kid, then a dog.
/// </summary>
public static class BodyPartsScene
{
    public static void Build()
    {
        var game = Make.Obj<BodyPartsGame>("game");
        game._firstLevelAudioClips = Make.Audios("head", "arm", "leg");
        game._secondLevelAudioClips = Make.Audios("head", "tail", "paw");
        game._badFXClip = Make.Audio("wrong");
        game._goodFXClip = Make.Audio("right");
        game._relistenButton = Make.Sprite("relisten", null, -8, 4.5f);
        game._starsEffect = Make.Obj<ParticleSystem>("stars").gameObject;
        game._starsEffect.SetActive(false);
        var stars = Make.Effect("star");
        game._levels = new[] { Level("kid", stars, "head", "arm", "leg"), Level("dog", stars, "head", "tail", "paw") };
    }

    /// <summary>Each part has a border as its first child and a hidden twin, in the same order, on the body.</summary>
    static BodyPartsLevel Level(string name, ParticleSystemCleaner stars, params string[] parts)
    {
        var level = Make.Obj<BodyPartsLevel>(name);
        level._starsEffect = stars;
        level._clickableParts = new GameObject[parts.Length];
        level._disabledParts = new GameObject[parts.Length];
        var body = Make.Obj("body", level.transform, 3);
        for (int i = 0; i < parts.Length; i++)
        {
            level._clickableParts[i] = Make.Sprite(parts[i], level.transform, -5, 2.5f - i * 2.5f, 2);
            Make.Obj<SpriteRenderer>("border", level._clickableParts[i].transform);
            level._disabledParts[i] = Make.Obj<SpriteRenderer>(parts[i], body.transform, 0, 2 - i * 2).gameObject;
            level._disabledParts[i].SetActive(false);
        }
        level.gameObject.SetActive(false);
        return level;
    }
}
