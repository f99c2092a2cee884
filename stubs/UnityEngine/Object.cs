// Stand-in for UnityEngine.Object (the Unity engine is not available here): names, the comparison that treats a
// destroyed object as null, Instantiate (a hierarchy clone of what Unity serializes), Destroy at the end of the
// frame, DontDestroyOnLoad and FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string _name = "";
        [NonSerialized] internal bool _destroyed;

        public virtual string name { get => _name; set => _name = value; }

        public static implicit operator bool(Object o) => o is not null && !o._destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !this;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, null, default);
        // Keeps the original's local position, rotation and scale under the parent.
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, true, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, null, false, position, rotation);

        // Destroyed at the end of the frame in which the delay has passed.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.Doomed.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null) return;
            if (go.transform._parent is not null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else
                go._ddol = true;
        }

        // Objects and components on active scene objects, in hierarchy order.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Walk(false).SelectMany(g => g._components.Prepend<Object>(g)).OfType<T>().ToArray();

        static T Clone<T>(T original, Transform parent, bool setParent, Vector3? position, Quaternion rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            // This stub can clone only a GameObject or a Component: any other Object, such as a
            // Material, ends in a NullReferenceException, whereas Unity's Instantiate also copies
            // such objects.
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            root.name = src.name + "(Clone)";
            if (setParent)
                root.transform.Link(parent);
            else
            {
                root.transform.position = position ?? src.transform.position;
                root.transform.rotation = position.HasValue ? rotation : src.transform.rotation;
                root.transform.localScale = src.transform.lossyScale;
            }
            Engine.Refresh(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { _activeSelf = g._activeSelf, tag = g.tag };
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (Component comp in g._components)
            {
                if (comp is Transform) continue;
                var n = (Component)Activator.CreateInstance(comp.GetType(), true);
                n._gameObject = c;
                c._components.Add(n);
                map[comp] = n;
            }
            foreach (Transform child in g.transform._children)
                CopyTree(child.gameObject, map).transform.Link(c.transform);
            return c;
        }

        // Engine types copy all their data except [NonSerialized] runtime state; scripts copy what Unity serializes.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (t.Assembly == typeof(Object).Assembly || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType)))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map) ?? Empty(t, f.FieldType));
        }

        // Unity serializes no null list or array: a script's clone gets an empty one.
        static object Empty(Type owner, Type t) =>
            owner.Assembly == typeof(Object).Assembly ? null
            : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(t) : null;

        static bool Serialized(Type t) =>
            t.IsArray ? t.GetArrayRank() == 1 && Serialized(t.GetElementType())
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Serialized(t.GetGenericArguments()[0])
            : t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
              || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

        // References into the cloned hierarchy are re-pointed; arrays, lists and [Serializable] objects are copied.
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string or ValueType: return v;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) list.Add(CopyValue(e, map));
                    return list;
                default:
                    Type t = v.GetType();
                    object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                        ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                    CopyFields(v, n, map);
                    return n;
            }
        }
    }
}
