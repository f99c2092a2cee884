/*
 * Returns the component of type T already on the object, and adds one only when none exists.
 */
using UnityEngine;

public static class GameObjectExtension {

    public static T GetOrAddComponent<T>(this GameObject target) where T : UnityEngine.Component {
        T comp = target.GetComponent<T>();
        if (comp != null)
            return comp;
        return target.AddComponent<T>();
    }
}
