// Stand-in for Unity's 2D physics: Rigidbody2D with gravity, axis-aligned box colliders, bodies
// stopped by the colliders that have no body (ground, walls), trigger and collision messages,
// and the OverlapCircle and Linecast queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 half => Vector2.zero;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }
        /// <summary>
        /// Only position and scale count, so the box never turns with the object. Unity rotates a
        /// BoxCollider2D with its transform.
        /// </summary>
        internal Vector2 center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }
        internal bool Overlaps(Collider2D o, float margin)
        {
            Vector2 a = center, b = o.center, ha = half, hb = o.half;
            return Math.Abs(a.x - b.x) < ha.x + hb.x + margin && Math.Abs(a.y - b.y) < ha.y + hb.y + margin;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Friction = 0.4f;
        const float Touch = 0.01f;
        static readonly HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() =>
            GameObject.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 m = c.center, h = c.half;
                float dx = Math.Max(Math.Abs(point.x - m.x) - h.x, 0), dy = Math.Max(Math.Abs(point.y - m.y) - h.y, 0);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            foreach (Collider2D c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Crosses(start, end, c))
                    return new RaycastHit2D { collider = c };
            return default;
        }

        static bool Crosses(Vector2 a, Vector2 b, Collider2D c)
        {
            Vector2 m = c.center, h = c.half;
            float t0 = 0, t1 = 1;
            float[] from = { a.x - m.x, a.y - m.y }, d = { b.x - a.x, b.y - a.y }, lim = { h.x, h.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f) { if (Math.Abs(from[i]) > lim[i]) return false; continue; }
                float u = (-lim[i] - from[i]) / d[i], v = (lim[i] - from[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(u, v));
                t1 = Math.Min(t1, Math.Max(u, v));
            }
            return t0 <= t1;
        }

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            var bodyOf = all.ToDictionary(c => c, c => c.attachedRigidbody, ReferenceEqualityComparer.Instance);
            // Only colliders without a body block movement. Two bodies pass through each other and
            // just get collision messages, whereas Unity separates them.
            List<Collider2D> walls = all.Where(c => !c.isTrigger && bodyOf[c] == null).ToList();
            foreach (Rigidbody2D body in GameObject.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                // A kinematic body is skipped, so its velocity never moves it. In Unity a
                // kinematic body still moves by its velocity, free of gravity.
                if (body.isKinematic) continue;
                body.velocity.y += Gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (Collider2D own in all.Where(c => !c.isTrigger && bodyOf[c] == body))
                    foreach (Collider2D wall in walls)
                        PushOut(body, own, wall, dt);
            }
            var nowTriggers = new HashSet<(Collider2D, Collider2D)>();
            var nowContacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
                    if (ra == null && rb == null || ra == rb) continue;
                    if (a.isTrigger || b.isTrigger) { if (a.Overlaps(b, 0)) nowTriggers.Add((a, b)); }
                    else if (a.Overlaps(b, Touch)) nowContacts.Add((a, b));
                }
            Report(triggers, nowTriggers, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D", (self, other) => other);
            Report(contacts, nowContacts, "OnCollisionEnter2D", "OnCollisionStay2D", "OnCollisionExit2D",
                   (self, other) => new Collision2D { collider = other });
        }

        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D wall, float dt)
        {
            if (!own.Overlaps(wall, 0)) return;
            Vector2 a = own.center, b = wall.center, ha = own.half, hb = wall.half;
            float px = ha.x + hb.x - Math.Abs(a.x - b.x), py = ha.y + hb.y - Math.Abs(a.y - b.y);
            if (py <= px)
            {
                float dir = a.y >= b.y ? 1 : -1;
                body.transform.position += new Vector3(0, dir * py, 0);
                if (body.velocity.y * dir < 0) body.velocity.y = 0;
                // Resting on it, the body slides to a stop as friction slows it.
                float slow = dir > 0 ? Friction * -Gravity * body.gravityScale * dt : 0;
                body.velocity.x = Math.Sign(body.velocity.x) * Math.Max(Math.Abs(body.velocity.x) - slow, 0);
            }
            else
            {
                float dir = a.x >= b.x ? 1 : -1;
                body.transform.position += new Vector3(dir * px, 0, 0);
                if (body.velocity.x * dir < 0) body.velocity.x = 0;
            }
        }

        static void Report(HashSet<(Collider2D, Collider2D)> before, HashSet<(Collider2D, Collider2D)> now,
                           string enter, string stay, string exit, Func<Collider2D, Collider2D, object> arg)
        {
            foreach (var pair in now) Send(pair, before.Contains(pair) ? stay : enter, arg);
            foreach (var pair in before.Where(p => !now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed).ToList())
                Send(pair, exit, arg);
            before.Clear();
            before.UnionWith(now);
        }

        static void Send((Collider2D a, Collider2D b) pair, string message, Func<Collider2D, Collider2D, object> arg)
        {
            PlayerLoop.SendMessage(pair.a.gameObject, message, arg(pair.a, pair.b));
            PlayerLoop.SendMessage(pair.b.gameObject, message, arg(pair.b, pair.a));
        }
    }
}
