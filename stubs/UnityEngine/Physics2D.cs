// Stand-in for UnityEngine's 2D colliders and Physics2D (the Unity engine is not available here): no bodies move;
// colliders are axis-aligned boxes placed by their transform (the offset is a local point; the size is
// scaled by lossyScale, rotation ignored), hit-tested by OverlapPoint, and each frame two live colliders on different
// objects that start or stop overlapping send OnTriggerEnter2D / OnTriggerExit2D to the scripts of both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Bounds bounds => new Bounds(Center, new Vector3(Half.x * 2, Half.y * 2, 0));

        // The offset is a point in the object's own space, so it turns and flips with the object.
        internal Vector3 Center => transform.TransformPoint(offset);

        // Half the width and height.
        internal abstract Vector2 Half { get; }

        // Whether p lies in the box, edges included.
        internal bool Contains(Vector2 p)
        {
            Vector3 c = Center;
            return Math.Abs(p.x - c.x) <= Half.x && Math.Abs(p.y - c.y) <= Half.y;
        }

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = Center, b = o.Center;
            return Math.Abs(a.x - b.x) < Half.x + o.Half.x && Math.Abs(a.y - b.y) < Half.y + o.Half.y;
        }

        // A collider that is disabled, deactivated or destroyed ends its contacts.
        internal override void Live(bool on)
        {
            if (!on) Physics2D.Forget(this);
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public static class Physics2D
    {
        static readonly List<(Collider2D a, Collider2D b)> Touching = new List<(Collider2D, Collider2D)>();

        // The live collider containing the point that comes last in hierarchy order (drawn on top).
        public static Collider2D OverlapPoint(Vector2 point) => Engine.Live<Collider2D>().LastOrDefault(c => c.Contains(point));

        internal static void Simulate()
        {
            List<Collider2D> live = Engine.Live<Collider2D>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a._live && b._live && !ReferenceEquals(a._gameObject, b._gameObject) && !Touching.Exists(p => Pair(p, a, b)) && a.Overlaps(b))
                    {
                        Touching.Add((a, b));
                        Send("OnTriggerEnter2D", a, b);
                    }
                }
            foreach (var p in Touching.ToArray())
                if (Touching.Exists(q => Pair(q, p.a, p.b)) && !p.a.Overlaps(p.b)) End(p);
        }

        internal static void Forget(Collider2D c)
        {
            foreach (var p in Touching.Where(p => ReferenceEquals(p.a, c) || ReferenceEquals(p.b, c)).ToArray()) End(p);
        }

        internal static void Clear() => Touching.Clear();

        static void End((Collider2D a, Collider2D b) p)
        {
            Touching.RemoveAll(q => Pair(q, p.a, p.b));
            Send("OnTriggerExit2D", p.a, p.b);
        }

        static bool Pair((Collider2D a, Collider2D b) p, Collider2D x, Collider2D y) =>
            ReferenceEquals(p.a, x) && ReferenceEquals(p.b, y) || ReferenceEquals(p.a, y) && ReferenceEquals(p.b, x);

        static void Send(string message, Collider2D a, Collider2D b)
        {
            a.gameObject.Notify(message, b);
            b.gameObject.Notify(message, a);
        }
    }
}
