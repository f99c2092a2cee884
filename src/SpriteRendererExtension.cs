/*
 * Applies one colour to this renderer and to every sprite renderer below it, inactive ones
 * included.
 */
using UnityEngine;

public static class SpriteRendererExtension {

    public static void SetColorWithChildren(this SpriteRenderer sRenderer, Color c) {
        foreach (SpriteRenderer sr in sRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true)) {
            sr.color = c;
        }
    }
}
