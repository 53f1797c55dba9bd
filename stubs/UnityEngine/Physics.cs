// Engine stand-in: plain physics (bodies move by velocity and gravity, rest on colliders below, bounds-overlap messages, raycasts).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    /// <summary>
    /// Only None and Below; Unity also has Sides and Above, which Move here never reports.
    /// </summary>
    public enum CollisionFlags { None = 0, Below = 4 }

    public class Rigidbody : Component
    {
        /// <summary>
        /// angularVelocity and freezeRotation are only stored: the step never rotates a body,
        /// unlike Unity.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        internal Vector3 pending; // forces added since the last step: the step applies them, as the engine does
        public float mass = 1f;
        public bool useGravity = true, isKinematic, freezeRotation;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            pending += mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt : mode == ForceMode.Impulse ? force / mass : force;
        }
        /// <summary>
        /// Moves the transform at once; Unity moves the body to the position during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal Rigidbody attachedRigidbody { get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; } }
        /// <summary>
        /// Every shape is reduced to an axis-aligned world box for overlaps, landing and raycasts,
        /// where Unity tests the real sphere, capsule or box.
        /// </summary>
        internal abstract Bounds LocalBox { get; }
        internal Bounds bounds
        {
            get
            {
                Bounds b = LocalBox; Vector3 lo = b.min, hi = b.max; var pts = new Vector3[8];
                for (int i = 0; i < 8; i++) pts[i] = transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
                return Bounds.FromPoints(pts);
            }
        }
        internal bool Live => enabled && !destroyed && go != null && go.activeInHierarchy && !go.IsAsset;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds LocalBox => new Bounds(center, size);
    }
    public class SphereCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f;
        internal override Bounds LocalBox => new Bounds(center, Vector3.one * (radius * 2f));
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1;
        internal override Bounds LocalBox { get { var s = Vector3.one * (radius * 2f); s[direction] = Math.Max(height, radius * 2f); return new Bounds(center, s); } }
    }
    public class CharacterController : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        internal override Bounds LocalBox => new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f));
        /// <summary>
        /// Only translates, then lifts the controller onto a collider below; it passes through
        /// walls and ceilings, where Unity's Move stops and slides along them.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 before = transform.position;
            transform.position = before + motion;
            isGrounded = Physics.RestOnGround(this, before.y);
            float dt = Time.deltaTime; velocity = dt > 0f ? (transform.position - before) / dt : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Vector3 relativeVelocity { get; internal set; }
        public Vector3 impactForceSum { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();
        static (int, int) Key(Collider a, Collider b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);
        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (!a || !b) return;
            if (ignore) ignored.Add(Key(a, b)); else ignored.Remove(Key(a, b));
        }
        static List<Collider> Colliders() =>
            World.SceneObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) => Raycast(origin, direction, out _, distance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default; bool hit = false; Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            foreach (var c in Colliders())
            {
                if (c.go.layer == 2 || !c.bounds.Enter(origin, d, out float t, out Vector3 n) || t > distance || hit && t >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c }; hit = true;
            }
            return hit;
        }

        // A body coming down onto a non-trigger collider stops on its top. True when it landed.
        internal static bool RestOnGround(Collider self, float previousY) => RestOnGround(self, previousY, Snapshot());
        static bool RestOnGround(Collider self, float previousY, List<(Collider c, Bounds b)> others)
        {
            if (self.isTrigger) return false;
            Bounds b = self.bounds; float bottomBefore = b.min.y + previousY - self.transform.position.y, top = float.NegativeInfinity;
            foreach (var (c, o) in others)
            {
                if (c == self || c.isTrigger || !b.Intersects(o) || bottomBefore < o.max.y - 1e-3f || ignored.Contains(Key(self, c))
                    || c.transform.IsChildOf(self.transform) || self.transform.IsChildOf(c.transform)) continue;
                top = Math.Max(top, o.max.y);
            }
            if (float.IsNegativeInfinity(top)) return false;
            self.transform.position += new Vector3(0f, top - b.min.y, 0f);
            return true;
        }
        // Resting on a collider: the fall stops and the default material's friction (0.6) slows the slide.
        static Vector3 Slide(Vector3 v, float dt)
        {
            var h = new Vector3(v.x, 0f, v.z); float drop = 0.6f * -gravity.y * dt;
            return h.magnitude > drop ? h - h.normalized * drop : Vector3.zero;
        }
        static List<(Collider, Bounds)> Snapshot() => Colliders().Select(c => (c, c.bounds)).ToList();

        /// <summary>
        /// Bodies are never pushed apart sideways, only set on top of what they land on, unlike
        /// Unity's contact solver.
        /// </summary>
        internal static void Step(float dt)
        {
            var snap = Snapshot();
            foreach (var rb in World.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.destroyed).ToList())
            {
                Vector3 added = rb.pending; rb.pending = Vector3.zero;
                if (rb.isKinematic) continue;
                rb.velocity += added;
                if (rb.useGravity) rb.velocity += gravity * dt;
                float y = rb.transform.position.y;
                rb.transform.position += rb.velocity * dt;
                foreach (var c in rb.GetComponentsInChildren<Collider>())
                    if (c.Live && RestOnGround(c, y, snap) && rb.velocity.y < 0f) { rb.velocity = Slide(rb.velocity, dt); break; }
            }
            var all = Snapshot().Select(x => (c: x.Item1, b: x.Item2, rb: x.Item1.attachedRigidbody)).ToList();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
            {
                // A kinematic Rigidbody counts as a mover here, so it gets OnCollision messages
                // against static colliders and other kinematic bodies; Unity sends those only when
                // a non-kinematic body is involved.
                var A = all[i]; bool moverA = A.rb != null || A.c is CharacterController;
                if (!moverA) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    var B = all[j]; bool moverB = B.rb != null || B.c is CharacterController;
                    if (j == i || moverB && j < i || A.c.go == B.c.go || A.rb != null && A.rb == B.rb || !A.b.Intersects(B.b) || ignored.Contains(Key(A.c, B.c))) continue;
                    bool trigger = A.c.isTrigger || B.c.isTrigger;
                    if (!trigger && (A.c is CharacterController || B.c is CharacterController)) continue;
                    now[A.c.id < B.c.id ? (A.c, B.c) : (B.c, A.c)] = trigger;
                }
            }
            foreach (var kv in now) Notify(kv.Key.Item1, kv.Key.Item2, kv.Value, touching.ContainsKey(kv.Key) ? "Stay" : "Enter");
            foreach (var kv in touching)
                if (!now.ContainsKey(kv.Key) && kv.Key.Item1.Live && kv.Key.Item2.Live) Notify(kv.Key.Item1, kv.Key.Item2, kv.Value, "Exit");
            touching = now;
        }
        static void Notify(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger) { Deliver(a, "OnTrigger" + phase, b); Deliver(b, "OnTrigger" + phase, a); return; }
            Deliver(a, "OnCollision" + phase, Hit(a, b)); Deliver(b, "OnCollision" + phase, Hit(b, a));
        }
        static Collision Hit(Collider self, Collider other)
        {
            Vector3 rel = (other.attachedRigidbody?.velocity ?? Vector3.zero) - (self.attachedRigidbody?.velocity ?? Vector3.zero);
            Bounds sb = self.bounds, ob = other.bounds;
            Vector3 lo = Vector3.Max(sb.min, ob.min), hi = Vector3.Min(sb.max, ob.max);
            // One contact at the middle of the two boxes' overlap, with the normal along the line
            // between their centers; Unity reports the real contact points.
            return new Collision
            {
                collider = other, relativeVelocity = rel, impactForceSum = rel * (self.attachedRigidbody?.mass ?? 1f),
                contacts = new[] { new ContactPoint { point = (lo + hi) * 0.5f, normal = (sb.center - ob.center).normalized } }
            };
        }
        static void Deliver(Collider to, string message, object arg)
        {
            var targets = new List<GameObject> { to.gameObject };
            var rb = to.attachedRigidbody; if (rb != null && rb.gameObject != to.gameObject) targets.Add(rb.gameObject);
            foreach (var g in targets)
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                    if (!m.destroyed && m.awoken && g.activeInHierarchy) World.Call(m, message, arg, true);
        }
    }
}
