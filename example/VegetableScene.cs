using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// game7, VegetableGameMain: levels of 2, 4 and 6 cards; a grey picture (bottom row) pairs with the
/// name card (top row, named card...) of the same vegetable, and the picture turns to colour.
/// </summary>
public static class VegetableScene
{
    static readonly string[] Items = { "carrot", "tomato", "pepper" };

    public static void Build()
    {
        var game = Make.Obj<VegetableGameMain>("game");
        game._vegetableAudioClips = Make.Audios(Items);
        game._badFXClip = Make.Audio("wrong");
        game._shapeInstance = Make.Prefab("vegetables").AddComponent<ClickableShape>();
        foreach (var item in Items)
            Make.Obj(item, game._shapeInstance.transform);
        game._levels = new VegetablesLevel[3];
        for (int l = 0; l < 3; l++)
        {
            var level = Make.Prefab("level" + (l + 1)).AddComponent<VegetablesLevel>();
            level._shapes = new ClickableShape[2 * l + 2];
            for (int i = 0; i < level._shapes.Length; i++)
                level._shapes[i] = Card(level.transform, i, i / 2 * 3 - l * 1.5f);
            game._levels[l] = level;
        }
        game._fireworks = Make.Fireworks();
    }

    /// <summary>Even slots hold pictures (bottom), odd slots name cards (top); templates stay hidden.</summary>
    static ClickableShape Card(Transform level, int i, float x)
    {
        bool name = i % 2 != 0;
        var card = Make.Sprite((name ? "card" : "picture") + (i / 2 + 1), level, x, name ? 2 : -2, 2).AddComponent<ClickableShape>();
        card._targetType = name ? ShapeType.NAME : ShapeType.IMAGE;
        foreach (var item in Items)
        {
            var child = Make.Obj<SpriteRenderer>(item, card.transform);
            if (name)
                continue;
            var look = child.gameObject.AddComponent<ObjectSequence>();
            Make.Obj<SpriteRenderer>("colour", child.transform);
            Make.Obj<SpriteRenderer>("grey", child.transform);
            look.setCurrentChildIndex(1);
        }
        card.gameObject.SetActive(false);
        return card;
    }
}
