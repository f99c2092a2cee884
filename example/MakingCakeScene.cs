using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// MakingCakeGame: four levels in order (cake shape, cream, decor, toppings with a check button). A later
/// level's cake sequence holds one sequence per cake shape, with one piece per option of that level.
/// </summary>
public static class MakingCakeScene
{
    static readonly string[] Shapes = { "round", "square", "heart" };

    public static void Build()
    {
        var game = Make.Obj<MakingCakeGame>("game");
        game._clickFXClip = Make.Audio("click");
        game._effectsContainer = Make.Fireworks(game.transform);
        var sparkle = Make.Effect("sparkle");
        game._cakeLevels = new[]
        {
            Level(game, 0, "cake", Shapes, false),
            Level(game, 1, "cream", new[] { "vanilla", "chocolate", "strawberry" }, true),
            Level(game, 2, "decor", new[] { "dots", "stripes", "flowers" }, true),
            Level(game, 3, "topping", new[] { "cherry", "candle", "sprinkles" }, true)
        };
        foreach (var level in game._cakeLevels)
            level._effect = sparkle;
        var check = Make.Sprite("check", game._cakeLevels[3].transform, -3.5f, 1);
        game._cakeLevels[3]._checkButton = check;
    }

    /// <summary>A hidden level: its shapes in a row, each with a hidden hover overlay, and its layer of the cake.</summary>
    static CakeLevel Level(MakingCakeGame game, int index, string name, string[] options, bool nested)
    {
        var level = Make.Obj<CakeLevel>(name + " level", game.transform);
        level._levelIndex = index;
        level._shapes = new GameObject[options.Length];
        for (int i = 0; i < options.Length; i++)
        {
            level._shapes[i] = Make.Sprite(options[i], level.transform, i * 2.5f - 6, -3, 2);
            Make.Obj<SpriteRenderer>("hover", level._shapes[i].transform).gameObject.SetActive(false);
        }
        level._cakeSequence = Make.Obj<ObjectSequence>(name, level.transform, 4, index * 0.8f - 1.5f);
        foreach (var shape in Shapes)
        {
            if (!nested)
                Make.Obj<SpriteRenderer>(shape + " " + name, level._cakeSequence.transform);
            else
                Make.Looks(shape + " " + name, level._cakeSequence.transform, 0, 0, System.Array.ConvertAll(options, option => option + " " + name));
        }
        level._cakeSequence.gameObject.SetActive(false);
        level.gameObject.SetActive(false);
        return level;
    }
}
