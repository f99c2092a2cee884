using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Builders shared by the scenes. Scene files are not written, so the host makes its scenes in code
/// with plain engine calls; these keep each scene short.
/// </summary>
public static class Make
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Obj<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>A blank sprite with a box collider that a pointer can hit.</summary>
    public static GameObject Sprite(string name, Transform parent = null, float x = 0, float y = 0, float size = 1.5f)
    {
        var go = Obj(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return go;
    }

    /// <summary>An ObjectSequence whose children are blank sprites named in order.</summary>
    public static ObjectSequence Seq(string name, Transform parent, float x, float y, params string[] children)
    {
        var seq = Obj<ObjectSequence>(name, parent, x, y);
        foreach (var child in children)
            Sprite(child, seq.transform);
        return seq;
    }

    /// <summary>An ObjectSequence of looks only: blank sprites without colliders, named in order.</summary>
    public static ObjectSequence Looks(string name, Transform parent, float x, float y, params string[] children)
    {
        var seq = Obj<ObjectSequence>(name, parent, x, y);
        foreach (var child in children)
            Obj<SpriteRenderer>(child, seq.transform);
        return seq;
    }

    /// <summary>An asset root: it and what is built under it get no messages and stay out of the scene.</summary>
    public static GameObject Prefab(string name)
    {
        return Host.CreatePrefab(name);
    }

    /// <summary>A clip whose optional event is sent at its end.</summary>
    public static AnimationClip Clip(string name, float length, string endEvent = null)
    {
        var clip = new AnimationClip { name = name, length = length };
        if (endEvent != null)
            clip.AddEvent(new AnimationEvent { functionName = endEvent, time = length });
        return clip;
    }

    public static Animator Anim(GameObject go, params AnimationClip[] clips)
    {
        var animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = clips };
        return animator;
    }

    public static AudioClip Audio(string name, float seconds = 1f)
    {
        return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
    }

    public static AudioClip[] Audios(params string[] names)
    {
        return System.Array.ConvertAll(names, n => Audio(n));
    }

    /// <summary>
    /// An effect prefab (stars, poof): a particle system that removes itself once done, with a
    /// ParticleSystemCleaner that reports it; its spark turns and its glow drifts meanwhile.
    /// </summary>
    public static ParticleSystemCleaner Effect(string name, float duration = 1f)
    {
        var root = Prefab(name);
        root.AddComponent<ParticleSystem>().duration = duration;
        root.AddComponent<CFX_AutoDestructShuriken>();
        var spark = Obj<CFX_AutoRotate>("spark", root.transform);
        spark.rotation = new Vector3(0, 0, 180);
        spark.gameObject.AddComponent<CFX_Demo_RandomDir>().max = new Vector3(0, 0, 360);
        var glow = Obj<CFX_Demo_RandomDirectionTranslate>("glow", root.transform);
        glow.speed = 2;
        glow.axis = new Vector3(1, 1, 0);
        return root.AddComponent<ParticleSystemCleaner>();
    }

    /// <summary>
    /// The fireworks that end a game, hidden until the game shows them: the looping rocket stops after
    /// a while and stops rising with it.
    /// </summary>
    public static GameObject Fireworks(Transform parent = null)
    {
        var holder = Obj("fireworks", parent);
        var rocket = Obj("rocket", holder.transform, 0, -3);
        rocket.AddComponent<ParticleSystem>().loop = true;
        rocket.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 2f;
        var drift = rocket.AddComponent<CFX_Demo_Translate>();
        drift.speed = 2;
        drift.rotation = Vector3.zero;
        drift.axis = Vector3.up;
        holder.SetActive(false);
        return holder;
    }

    public static Material Mat(string name)
    {
        return new Material { name = name };
    }
}
