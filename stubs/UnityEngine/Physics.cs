// Plain stand-in for Unity's physics (engine not present): every collider is an axis-aligned box taken from its transform.
// Raycast/OverlapSphere test enabled colliders of active scene objects by layer mask (triggers included, as Unity's default).
// CharacterController.Move sweeps its box axis by axis, stops at solid colliders, steps up ledges up to stepOffset and reports
// CollisionFlags. After each FixedUpdate, a CharacterController or Rigidbody overlapping a trigger (or a trigger that has one
// overlapping another collider) sends OnTriggerEnter/Stay/Exit(Collider other) to the scripts of both objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, Below = 4, CollidedBelow = 4 }

    /// <summary>
    /// Only the int conversions and NameToLayer exist here; Unity's value, GetMask and LayerToName
    /// are not provided.
    /// </summary>
    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own layer names (those src asks for) from 8 on, in name order.
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            string[] fixedNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
                "Entity", "FloorTile", "HomeEntity", "Monster", "Obstruct", "Player", "Pvp", "walkable" };
            Array.Copy(fixedNames, names, fixedNames.Length);
        }

        int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();

        protected Collider()
        {
            Physics.Hook();
            all.Add(this);
        }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Bounds bounds
        {
            get
            {
                GetBox(out Vector3 min, out Vector3 max);
                return new Bounds { center = (min + max) * 0.5f, size = max - min };
            }
        }

        internal bool Live { get { return !destroyed && enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }

        // The collider's box in its own space; a subclass may instead give its world box directly.
        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
        }

        internal virtual void GetBox(out Vector3 min, out Vector3 max)
        {
            LocalBox(out Vector3 c, out Vector3 s);
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -s.x : s.x, (i & 2) == 0 ? -s.y : s.y, (i & 4) == 0 ? -s.z : s.z) * 0.5f);
                min = Physics.Min(min, p);
                max = Physics.Max(max, p);
            }
        }

        // An upright box around a point, scaled by the transform's scale but not turned by its rotation.
        internal void UprightBox(Vector3 center, float radius, float height, out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
            float h = Mathf.Max(height * Mathf.Abs(s.y) * 0.5f, r);
            Vector3 c = transform.TransformPoint(center), e = new Vector3(r, h, r);
            min = c - e;
            max = c + e;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 c = transform.TransformPoint(center), e = new Vector3(r, r, r);
            min = c - e;
            max = c + e;
        }
    }

    /// <summary>
    /// There is no direction property, so the height always lies along the local y axis, which
    /// Unity's CapsuleCollider uses only by default.
    /// </summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius);
        }
    }

    // Not in the 3D world: NGUI's UIDragDropItem keeps one (always null here) beside its Collider.
    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// This stub only stores a velocity and never moves the body, applies gravity or resolves its
    /// collisions, unlike Unity's Rigidbody. Having one in a parent only makes colliders count as
    /// dynamic for trigger messages.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class CharacterController : Collider
    {
        static float Get(Vector3 v, int a) { return Physics.Get(v, a); }
        static void Add(ref Vector3 v, int a, float d) { Physics.Add(ref v, a, d); }

        const float Skin = 0.001f;
        [NonSerialized] float fall;

        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float stepOffset { get; set; } = 0.3f;
        public bool enableOverlapRecovery { get; set; } = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            UprightBox(center, radius, height, out min, out max);
        }

        /// <summary>
        /// Unlike Unity, a Move that runs into a collider sends no OnControllerColliderHit message
        /// to the controller's scripts.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!Live)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            List<Collider> solid = Physics.Live().FindAll(c => !c.isTrigger && !c.transform.IsChildOf(transform));
            GetBox(out Vector3 min, out Vector3 max);
            Vector3 start = min;
            if (enableOverlapRecovery)
            {
                Recover(solid, ref min, ref max);
            }
            CollisionFlags flags = CollisionFlags.None;
            float step = motion.y <= 0f ? stepOffset : 0f;
            flags |= Sweep(solid, 0, motion.x, step, ref min, ref max);
            flags |= Sweep(solid, 2, motion.z, step, ref min, ref max);
            flags |= Sweep(solid, 1, motion.y, step, ref min, ref max);
            Vector3 moved = min - start;
            transform.position += moved;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            velocity = Time.deltaTime > 0f ? moved / Time.deltaTime : Vector3.zero;
            return flags;
        }

        public bool SimpleMove(Vector3 speed)
        {
            float dt = Time.deltaTime;
            fall = isGrounded ? 0f : fall - 9.81f * dt;
            Move(new Vector3(speed.x * dt, fall * dt, speed.z * dt));
            return isGrounded;
        }

        // True when the boxes overlap by more than the skin on every axis except skip; on y the lower bound may be raised by lift.
        static bool Across(Vector3 min, Vector3 max, Vector3 cmin, Vector3 cmax, int skip, float lift)
        {
            for (int a = 0; a < 3; a++)
            {
                float lo = Get(min, a) + (a == 1 ? lift : 0f);
                if (a != skip && (Get(cmax, a) <= lo + Skin || Get(cmin, a) >= Get(max, a) - Skin))
                {
                    return false;
                }
            }
            return true;
        }

        // Pushes the box out of every solid box it is inside, along the shortest way.
        static void Recover(List<Collider> solid, ref Vector3 min, ref Vector3 max)
        {
            foreach (Collider c in solid)
            {
                c.GetBox(out Vector3 cmin, out Vector3 cmax);
                if (!Across(min, max, cmin, cmax, -1, 0f))
                {
                    continue;
                }
                int best = 1;
                float push = float.MaxValue;
                for (int a = 0; a < 3; a++)
                {
                    float up = Get(cmax, a) - Get(min, a), down = Get(cmin, a) - Get(max, a);
                    float d = up < -down ? up : down;
                    if (Mathf.Abs(d) < Mathf.Abs(push))
                    {
                        push = d;
                        best = a;
                    }
                }
                Add(ref min, best, push);
                Add(ref max, best, push);
            }
        }

        // Moves the box by d along axis a, stopping at the first solid box in the way.
        static CollisionFlags Sweep(List<Collider> solid, int a, float d, float step, ref Vector3 min, ref Vector3 max)
        {
            CollisionFlags hit = CollisionFlags.None;
            foreach (Collider c in solid)
            {
                c.GetBox(out Vector3 cmin, out Vector3 cmax);
                if (!Across(min, max, cmin, cmax, a, a == 1 ? 0f : step))
                {
                    continue;
                }
                if (a == 1 && d <= 0f)
                {
                    float top = Get(cmax, 1), gap = top - Get(min, 1);
                    if (gap <= step + Skin && gap >= d - Skin && Get(cmin, 1) < Get(min, 1))
                    {
                        d = Mathf.Max(d, gap);
                        hit = CollisionFlags.Below;
                    }
                }
                else if (d > 0f && Get(cmin, a) >= Get(max, a) - Skin && Get(cmin, a) < Get(max, a) + d)
                {
                    d = Mathf.Max(0f, Get(cmin, a) - Get(max, a));
                    hit = a == 1 ? CollisionFlags.Above : CollisionFlags.Sides;
                }
                else if (d < 0f && Get(cmax, a) <= Get(min, a) + Skin && Get(cmax, a) > Get(min, a) + d)
                {
                    d = Mathf.Min(0f, Get(cmax, a) - Get(min, a));
                    hit = CollisionFlags.Sides;
                }
            }
            Add(ref min, a, d);
            Add(ref max, a, d);
            return hit;
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static bool hooked;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Hook()
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.AfterFixedUpdate += Triggers;
                EngineLoop.OnReset += () => { touching.Clear(); Collider.all.RemoveAll(c => c.destroyed); };
            }
        }

        internal static float Get(Vector3 v, int a) { return a == 0 ? v.x : (a == 1 ? v.y : v.z); }

        internal static void Add(ref Vector3 v, int a, float d)
        {
            if (a == 0) v.x += d; else if (a == 1) v.y += d; else v.z += d;
        }

        internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
        internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }

        internal static List<Collider> Live()
        {
            Collider.all.RemoveAll(c => c.destroyed);
            return Collider.all.FindAll(c => c.Live);
        }

        static bool InMask(Collider c, int mask)
        {
            return (mask & (1 << c.m_gameObject.layer)) != 0;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, ~0);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live().FindAll(c =>
            {
                c.GetBox(out Vector3 min, out Vector3 max);
                return InMask(c, layerMask) && (Max(min, Min(max, position)) - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // Nearest box whose surface the ray enters within maxDistance; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero)
            {
                return false;
            }
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                if (!InMask(c, layerMask))
                {
                    continue;
                }
                c.GetBox(out Vector3 min, out Vector3 max);
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int axis = -1;
                for (int a = 0; a < 3; a++)
                {
                    float o = Get(origin, a), d = Get(dir, a);
                    float t1 = (Get(min, a) - o) / d, t2 = (Get(max, a) - o) / d;
                    if (d == 0f)
                    {
                        exit = o < Get(min, a) || o > Get(max, a) ? float.NegativeInfinity : exit;
                        continue;
                    }
                    if (Mathf.Min(t1, t2) > enter)
                    {
                        enter = Mathf.Min(t1, t2);
                        axis = a;
                    }
                    exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                }
                if (axis < 0 || enter < 0f || enter > exit || enter > best)
                {
                    continue;
                }
                best = enter;
                Vector3 n = Vector3.zero;
                Add(ref n, axis, Get(dir, axis) > 0f ? -1f : 1f);
                hitInfo = new RaycastHit { point = origin + dir * enter, normal = n, distance = enter, collider = c };
            }
            return hitInfo.collider != null;
        }

        static bool Dynamic(Collider c)
        {
            return c is CharacterController || c.GetComponentInParent<Rigidbody>() != null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.GetBox(out Vector3 amin, out Vector3 amax);
            b.GetBox(out Vector3 bmin, out Vector3 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        // After each FixedUpdate: OnTriggerEnter for new overlaps, OnTriggerStay for lasting ones, OnTriggerExit for ended ones
        // (pairs whose collider was destroyed, disabled or deactivated are dropped without a message, as in Unity).
        static void Triggers()
        {
            List<Collider> live = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider d in live)
            {
                if (!Dynamic(d))
                {
                    continue;
                }
                foreach (Collider o in live)
                {
                    if ((d.isTrigger || o.isTrigger) && o.m_gameObject != d.m_gameObject && Overlap(d, o))
                    {
                        now.Add(d.GetInstanceID() < o.GetInstanceID() ? (d, o) : (o, d));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach ((Collider, Collider) p in before)
            {
                if (!now.Contains(p) && p.Item1.Live && p.Item2.Live)
                {
                    Send("OnTriggerExit", p);
                }
            }
            foreach ((Collider, Collider) p in now)
            {
                Send(before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p);
            }
        }

        static void Send(string message, (Collider a, Collider b) p)
        {
            if (p.a.Live && p.b.Live)
            {
                p.a.m_gameObject.Deliver(message, p.b);
            }
            if (p.a.Live && p.b.Live)
            {
                p.b.m_gameObject.Deliver(message, p.a);
            }
        }
    }
}
