// Stand-in for the Unity engine (not the real thing): plain 2D physics over axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Velocity changes at once here, scaled by the fixed step; in Unity a force on a body takes
    /// effect at the next physics step.
    /// </summary>
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum CollisionDetectionMode2D { Discrete, Continuous }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
        public CollisionDetectionMode2D collisionDetectionMode;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedStep);
        }

        /// <summary>
        /// The mode argument is ignored and torque is divided by mass, unlike Unity, which uses the
        /// body's rotational inertia and the mode.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { angularVelocity += torque / mass; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal virtual Vector2 Size => Vector2.one;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector2 size = Size;
                // Every collider is an axis-aligned box here, so a circle gives a square, a
                // capsule a plain rectangle, and rotation is ignored, unlike Unity, which uses the
                // real shapes.
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(scale.x) * size.x, Mathf.Abs(scale.y) * size.y, 0));
            }
        }

        internal bool Live => !_destroyed && isActiveAndEnabled;

        public bool IsTouching(Collider2D other) => Live && other.Live && bounds.Touches(other.bounds, Physics2D.ContactGap);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Size => new Vector2(radius * 2, radius * 2);
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1);
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal const float ContactGap = 0.01f;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly Dictionary<(Collider2D, Collider2D), bool> Contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        static IEnumerable<Collider2D> Live(int layerMask) =>
            Host.Components.OfType<Collider2D>().Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = ~0) =>
            RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        /// <summary>A ray that starts inside or on a collider hits it at distance 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = ~0)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Live(layerMask))
            {
                Bounds b = c.bounds;
                float near = 0, far = distance;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)) continue;
                hits.Add(new RaycastHit2D { collider = c, point = origin + d * near, distance = near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float origin, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-7f) return origin >= min && origin <= max;
            float t1 = (min - origin) / d, t2 = (max - origin) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = ~0) =>
            Live(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                var closest = new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y));
                return (closest - point).sqrMagnitude <= radius * radius;
            }).ToArray();

        /// <summary>One step: moves the bodies, pushes dynamic ones out of solid static colliders and
        /// sends the trigger and collision messages.</summary>
        internal static void Step(float dt)
        {
            var colliders = Live(~0).ToList();
            var bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            foreach (var body in Host.Components.OfType<Rigidbody2D>().Where(r => !r._destroyed && r.gameObject.activeInHierarchy && r.bodyType != RigidbodyType2D.Static).ToList())
            {
                bool dynamic = body.bodyType == RigidbodyType2D.Dynamic;
                if (dynamic) body.velocity += gravity * body.gravityScale * dt;
                // Only position moves: angularVelocity never turns the body, and dynamic bodies
                // are never separated from one another, unlike Unity.
                body.transform.position += (Vector3)(body.velocity * dt);
                if (!dynamic) continue;
                foreach (var own in colliders.Where(c => !c.isTrigger && bodyOf[c] == body))
                    foreach (var other in colliders.Where(c => !c.isTrigger && (bodyOf[c] == null || bodyOf[c].bodyType != RigidbodyType2D.Dynamic)))
                        PushOut(body, own, other);
            }
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
                    // Collision messages come for any pair with a rigidbody on one side, kinematic
                    // against static included; Unity by default reports collisions only when a
                    // dynamic body is involved.
                    if ((ra == null && rb == null) || ra == rb || !a.IsTouching(b)) continue;
                    now[(a, b)] = a.isTrigger || b.isTrigger;
                }
            foreach (var pair in now)
                Tell(pair.Key, pair.Value, Contacts.ContainsKey(pair.Key) ? "Stay2D" : "Enter2D");
            // Exit messages go only to trigger pairs here, while Unity also sends
            // OnCollisionExit2D.
            foreach (var pair in Contacts.Where(p => !now.ContainsKey(p.Key) && p.Value).ToList())
                Tell(pair.Key, true, "Exit2D");
            Contacts.Clear();
            foreach (var pair in now) Contacts[pair.Key] = pair.Value;
        }

        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D other)
        {
            Bounds a = own.bounds, b = other.bounds;
            float dx = Math.Min(a.max.x - b.min.x, b.max.x - a.min.x), dy = Math.Min(a.max.y - b.min.y, b.max.y - a.min.y);
            if (dx <= 0 || dy <= 0) return;
            Vector3 position = body.transform.position;
            Vector2 velocity = body.velocity;
            if (dy <= dx)
            {
                float sign = a.center.y >= b.center.y ? 1 : -1;
                position.y += sign * dy;
                if (velocity.y * sign < 0) velocity.y = 0;
            }
            else
            {
                float sign = a.center.x >= b.center.x ? 1 : -1;
                position.x += sign * dx;
                if (velocity.x * sign < 0) velocity.x = 0;
            }
            body.transform.position = position;
            body.velocity = velocity;
        }

        static void Tell((Collider2D, Collider2D) pair, bool trigger, string phase)
        {
            var (a, b) = pair;
            if (trigger)
            {
                if (!a._destroyed) Host.SendToObject(a.gameObject, "OnTrigger" + phase, b);
                if (!b._destroyed) Host.SendToObject(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                if (!a._destroyed) Host.SendToObject(a.gameObject, "OnCollision" + phase, new Collision2D { collider = b });
                if (!b._destroyed) Host.SendToObject(b.gameObject, "OnCollision" + phase, new Collision2D { collider = a });
            }
        }
    }
}
