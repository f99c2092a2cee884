/*
 * Base class for levels that can show and hide their own elements.
 */
using UnityEngine;

public abstract class AbstractCakeLevel : MonoBehaviour {

    public abstract void ShowElements();

    public abstract void HideElements();
}
