// Stand-in for Unity's 2D physics: Rigidbody2D, Collider2D/BoxCollider2D, Collision2D and Physics2D.
// A step integrates forces, drag and torque (over the box's inertia) into dynamic bodies (no
// gravity, no collision response), then reports overlapping axis-aligned boxes as trigger or
// collision messages as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public float drag;
        public RigidbodyType2D bodyType;
        public Vector2 centerOfMass;
        public bool freezeRotation;
        Vector2 force;
        float torque;
        Vector2? moveTo;

        public Vector2 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f * (1 / mass);
            else force += f;
        }

        public void AddRelativeForce(Vector2 f) { force += (Vector2)Transform.Turn(f, transform.Angle); }
        public void AddTorque(float t) { torque += t; }
        public void MovePosition(Vector2 p) { moveTo = p; }

        /// <summary>A box's moment of inertia from the body's own box (1x1 without one), as Unity derives it from the shape.</summary>
        float Inertia
        {
            get
            {
                Vector2 s = GetComponent<BoxCollider2D>()?.bounds.size ?? new Vector2(1, 1);
                return mass * (s.x * s.x + s.y * s.y) / 12;
            }
        }

        internal void Integrate(float dt)
        {
            Vector2 f = force;
            float t = torque;
            Vector2? target = moveTo;
            force = Vector2.zero;
            torque = 0;
            moveTo = null;
            if (bodyType == RigidbodyType2D.Static) return;
            if (target.HasValue) { position = target.Value; return; }
            velocity += f * (dt / mass);
            velocity *= 1 / (1 + dt * drag);
            position += velocity * dt;
            if (freezeRotation) return;
            angularVelocity += t / Inertia * Mathf.Rad2Deg * dt;
            // Angular velocity is slowed by the linear drag, unlike Unity, which uses the separate
            // angularDrag field for turning.
            angularVelocity *= 1 / (1 + dt * drag);
            transform.localAngle += angularVelocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        internal virtual Vector2 Size => Vector2.zero;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.LossyScale;
                // Rotation is ignored, so a turned box keeps its unturned extents and its offset
                // is not turned, unlike Unity, whose bounds enclose the rotated shape.
                return new Bounds((Vector2)transform.position + offset * (Vector2)s, new Vector2(Size.x * Math.Abs(s.x), Size.y * Math.Abs(s.y)));
            }
        }

        internal Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b) { ignored.Add(Key(a, b)); }

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        internal static void Clear() { ignored.Clear(); contacts.Clear(); }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Host.Active<Rigidbody2D>().Where(b => !b.destroyed))
                body.Integrate(Time.deltaTime);

            var colliders = Host.Enabled<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<Action>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    var key = Key(a, b);
                    if (ignored.Contains(key) || !a.bounds.Overlaps(b.bounds)) continue;
                    now.Add(key);
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Collisions get only an enter message, never OnCollisionStay2D or
                    // OnCollisionExit2D, unlike Unity, which sends both.
                    if (!contacts.Contains(key)) messages.Add(() => Both(key, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger));
                    else if (trigger) messages.Add(() => Both(key, "OnTriggerStay2D", true));
                }
            }
            foreach (var key in contacts.Where(k => !now.Contains(k) && (k.Item1.isTrigger || k.Item2.isTrigger)))
                if (!key.Item1.destroyed && !key.Item2.destroyed) messages.Add(() => Both(key, "OnTriggerExit2D", true));
            contacts = now;
            foreach (Action send in messages) send();
        }

        static void Both((Collider2D a, Collider2D b) key, string message, bool trigger)
        {
            Host.SendToObject(key.a.gameObject, message, trigger ? key.b : new Collision2D { gameObject = key.b.gameObject });
            Host.SendToObject(key.b.gameObject, message, trigger ? key.a : new Collision2D { gameObject = key.a.gameObject });
        }
    }
}
