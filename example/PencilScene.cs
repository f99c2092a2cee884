using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pencil, a scene of its own outside the test menu: each brush button plays the pencil's brush clip and
/// shows one of its masks (an index above 1 shows mask 1). The masks, hidden at the start, take the
/// pencil's colour with it through SetColorWithChildren.
/// </summary>
public static class PencilScene
{
    public static readonly Color Colour = new Color(0.2f, 0.4f, 0.8f);

    public static void Build()
    {
        var pencil = Make.Obj<Pencil>("pencil");
        var sprite = pencil.gameObject.AddComponent<SpriteRenderer>();
        // The idle clip comes first: an animator plays its first clip when enabled.
        Make.Anim(pencil.gameObject, Make.Clip("idle", 1), Make.Clip("brush", 1, "OnComplete"));
        pencil._masks = new GameObject[3];
        for (int i = 0; i < pencil._masks.Length; i++)
        {
            pencil._masks[i] = Make.Obj<SpriteRenderer>("mask" + i, pencil.transform).gameObject;
            pencil._masks[i].SetActive(false);
            // Wired as a designer wires a button's click in the editor.
            var mask = i;
            Make.Obj<Button>("brush" + i, null, i * 3 - 3, -3).onClick.AddListener(() => pencil.PlayAnimation("brush", mask));
        }
        sprite.SetColorWithChildren(Colour);
        pencil.BrushComplete += () => Debug.Log("Brush complete");
    }
}
