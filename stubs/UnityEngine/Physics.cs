// Stand-in for the Unity engine (UnityEngine), written for this project: 2D box colliders, bodies, trigger messages and queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal virtual Vector2 LocalSize => Vector2.zero;

        /// <summary>World-space box: centre and half extents, scaled by the transform.</summary>
        internal (Vector2 min, Vector2 max) Box
        {
            get
            {
                // The box stays axis-aligned and ignores rotation, unlike Unity's BoxCollider2D,
                // which turns with its transform.
                Vector3 s = transform.lossyScale;
                Vector2 c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
                Vector2 h = new Vector2(Mathf.Abs(LocalSize.x * s.x) / 2, Mathf.Abs(LocalSize.y * s.y) / 2);
                return (c - h, c + h);
            }
        }

        internal bool Live => !destroyed && enabled && !gameObject.isAsset && gameObject.activeInHierarchy;

        public bool OverlapPoint(Vector2 p)
        {
            var (min, max) = Box;
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            var (a0, a1) = Box;
            var (b0, b1) = other.Box;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            var s = (Collider2D)source;
            isTrigger = s.isTrigger;
            offset = s.offset;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override Vector2 LocalSize => size;

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            size = ((BoxCollider2D)source).size;
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        internal override void CopyFrom(Component source, Cloner cloner) => velocity = ((Rigidbody2D)source).velocity;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static IEnumerable<Collider2D> LiveColliders()
        {
            foreach (var go in PlayerLoop.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components)
                    if (c is Collider2D col && col.Live) yield return col;
            }
        }

        private static bool InMask(Collider2D c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = default;
            float bestT = float.MaxValue;
            foreach (var c in LiveColliders())
            {
                if (!InMask(c, layerMask)) continue;
                var (min, max) = c.Box;
                // t is counted in lengths of direction, which this stub does not normalise as
                // Unity does, so distance and the hit distance are true units only for a unit
                // direction.
                float t0 = 0, t1 = distance;
                if (!Slab(origin.x, direction.x, min.x, max.x, ref t0, ref t1) || !Slab(origin.y, direction.y, min.y, max.y, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c, distance = t0 }; }
            }
            return best;
        }

        private static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            var result = new List<Collider2D>();
            foreach (var c in LiveColliders())
            {
                var (min, max) = c.Box;
                float dx = Math.Max(min.x - point.x, Math.Max(0, point.x - max.x));
                float dy = Math.Max(min.y - point.y, Math.Max(0, point.y - max.y));
                if (dx * dx + dy * dy <= radius * radius) result.Add(c);
            }
            return result.ToArray();
        }

        /// <summary>
        /// angle is ignored and the box stays axis-aligned, whereas Unity rotates the box by it.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            var result = new List<Collider2D>();
            Vector2 h = size / 2;
            foreach (var c in LiveColliders())
            {
                var (min, max) = c.Box;
                if (min.x <= point.x + h.x && point.x - h.x <= max.x && min.y <= point.y + h.y && point.y - h.y <= max.y) result.Add(c);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Moves bodies by their velocity, then sends OnTriggerEnter2D to both sides of each pair of
        /// colliders, one of them a trigger, that has just started to overlap.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var go in PlayerLoop.SceneObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                var body = go.GetComponent<Rigidbody2D>();
                // Bodies move only by their velocity, with no gravity or collision response,
                // unlike Unity's Rigidbody2D.
                if (body != null) go.transform.position += (Vector3)(body.velocity * dt);
            }
            var all = LiveColliders().ToList();
            var receivers = all.Where(HasReceiver).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in receivers)
                foreach (var b in all)
                {
                    // No Rigidbody2D is needed for a pair here, though Unity sends trigger
                    // messages only when one side has one; only OnTriggerEnter2D is ever sent,
                    // never Stay or Exit.
                    if (ReferenceEquals(a, b) || (!a.isTrigger && !b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                if (touching.Contains((a, b)) || !a.Live || !b.Live) continue;
                foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) mb.SendMessageByName("OnTriggerEnter2D", b);
            }
            touching = now;
        }

        private static bool HasReceiver(Collider2D c) =>
            c.gameObject.components.OfType<MonoBehaviour>().Any(m => MonoBehaviour.FindMethod(m.GetType(), "OnTriggerEnter2D", 1) != null);

        internal static void Reset() => touching.Clear();
    }
}
