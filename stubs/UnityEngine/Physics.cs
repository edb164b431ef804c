// Stand-in for Unity's physics: sphere and box colliders, rigidbody motion (velocity, no gravity),
// raycasts with layer masks, contact messages (OnTrigger*/OnCollision*), IgnoreCollision, and a
// NavMeshAgent that steers straight toward its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal bool Live => !destroyed && enabled && gameObject.inScene && gameObject.activeInHierarchy;

        /// <summary>Distance along a normalised ray to the shape; false when missed or starting inside.</summary>
        internal virtual bool Hit(Vector3 origin, Vector3 dir, out float distance)
        {
            distance = 0;
            return false;
        }

        internal virtual Vector3 Closest(Vector3 point) => point;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override bool Hit(Vector3 origin, Vector3 dir, out float distance)
        {
            distance = 0;
            Vector3 m = origin - WorldCenter;
            float r = WorldRadius, c = Vector3.Dot(m, m) - r * r;
            if (c <= 0)
                return false;
            float b = Vector3.Dot(m, dir), disc = b * b - c;
            if (b > 0 || disc < 0)
                return false;
            distance = -b - (float)Math.Sqrt(disc);
            return true;
        }

        internal override Vector3 Closest(Vector3 point)
        {
            Vector3 c = WorldCenter, d = point - c;
            return d.magnitude <= WorldRadius ? point : c + d.normalized * WorldRadius;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal Vector3 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
            }
        }

        internal override bool Hit(Vector3 origin, Vector3 dir, out float distance)
        {
            distance = 0;
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (origin - WorldCenter), d = inv * dir, h = HalfExtents;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float ha = axis == 0 ? h.x : axis == 1 ? h.y : h.z;
                if (Math.Abs(da) < 1e-9f)
                {
                    if (Math.Abs(oa) > ha)
                        return false;
                    continue;
                }
                float t1 = (-ha - oa) / da, t2 = (ha - oa) / da;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near <= 0)
                return false;
            distance = near;
            return true;
        }

        internal override Vector3 Closest(Vector3 point)
        {
            Quaternion rot = transform.rotation;
            Vector3 local = Quaternion.Inverse(rot) * (point - WorldCenter), h = HalfExtents;
            local = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
            return WorldCenter + rot * local;
        }

        internal Vector3[] Axes => new[] { transform.right, transform.up, transform.forward };
    }

    /// <summary>
    /// Unity's Rigidbody also has mass, drag and gravity and is pushed by collisions, but this stub
    /// body only moves by its velocity, with no gravity and no collision response.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin;
        /// <summary>Always a unit vector, as Unity's: what is assigned is normalised.</summary>
        public Vector3 direction { get => dir; set => dir = value.normalized; }

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }

        public static void IgnoreCollision(Collider a, Collider b)
        {
            if (a == null || b == null)
                throw new NullReferenceException("IgnoreCollision needs two colliders");
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance) => RaycastAll(ray, distance, DefaultRaycastLayers);

        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            Vector3 dir = ray.direction;
            var hits = new List<RaycastHit>();
            if (dir == Vector3.zero)
                return hits.ToArray();
            foreach (Collider c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Hit(ray.origin, dir, out float d) && d <= distance)
                    hits.Add(new RaycastHit { collider = c, point = ray.origin + dir * d, distance = d });
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) =>
            Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) =>
            Raycast(new Ray(origin, direction), out hitInfo, distance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) =>
            Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);

        static Collider[] Colliders() =>
            Host.objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToArray();

        /// <summary>One fixed step: bodies and agents move, then contacts are sent.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Host.objects.Where(o => o.inScene && o.activeInHierarchy).ToArray())
            {
                foreach (Rigidbody body in go.components.OfType<Rigidbody>())
                    if (!body.isKinematic)
                        go.transform.position += body.velocity * dt;
                foreach (NavMeshAgent agent in go.components.OfType<NavMeshAgent>())
                    agent.Step(dt);
            }
            Collider[] all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Unity needs a non-kinematic rigidbody in a pair before it sends collision
                    // messages, but this stub sends them whenever either collider has any
                    // rigidbody, kinematic or not.
                    if (ra == null && rb == null || ra == rb || ignored.Contains((a, b)) || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    bool enter = !contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = enter ? "OnTriggerEnter" : "OnTriggerStay";
                        Host.SendToObject(a.gameObject, message, b);
                        Host.SendToObject(b.gameObject, message, a);
                    }
                    else
                    {
                        string message = enter ? "OnCollisionEnter" : "OnCollisionStay";
                        Host.SendToObject(a.gameObject, message, new Collision { collider = b });
                        Host.SendToObject(b.gameObject, message, new Collision { collider = a });
                    }
                }
            // Unity also sends OnTriggerExit and OnCollisionExit when a contact ends, but this
            // stub only sends Enter and Stay, so a pair that stops overlapping is just dropped.
            contacts = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa)
                return (b.Closest(sa.WorldCenter) - sa.WorldCenter).magnitude <= sa.WorldRadius;
            if (b is SphereCollider)
                return Overlap(b, a);
            if (a is BoxCollider ba && b is BoxCollider bb)
                return BoxesOverlap(ba, bb);
            return false;
        }

        /// <summary>Separating-axis test of two oriented boxes.</summary>
        static bool BoxesOverlap(BoxCollider a, BoxCollider b)
        {
            Vector3[] ax = a.Axes, bx = b.Axes;
            Vector3 ha = a.HalfExtents, hb = b.HalfExtents, d = b.WorldCenter - a.WorldCenter;
            var axes = new List<Vector3>(ax.Concat(bx));
            foreach (Vector3 u in ax)
                foreach (Vector3 v in bx)
                    axes.Add(Vector3.Cross(u, v));
            foreach (Vector3 axis in axes)
            {
                if (axis.sqrMagnitude < 1e-8f)
                    continue;
                Vector3 n = axis.normalized;
                float ra = Project(ax, ha, n), rb = Project(bx, hb, n);
                if (Math.Abs(Vector3.Dot(d, n)) > ra + rb)
                    return false;
            }
            return true;
        }

        static float Project(Vector3[] axes, Vector3 h, Vector3 n) =>
            h.x * Math.Abs(Vector3.Dot(axes[0], n)) + h.y * Math.Abs(Vector3.Dot(axes[1], n)) + h.z * Math.Abs(Vector3.Dot(axes[2], n));
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3 target;
        bool hasPath, stopped;

        public Vector3 destination
        {
            get => target;
            set { target = value; hasPath = true; }
        }

        public Vector3 desiredVelocity
        {
            get
            {
                if (!enabled || stopped || !hasPath)
                    return Vector3.zero;
                Vector3 delta = target - transform.position;
                return delta.magnitude < 0.01f ? Vector3.zero : delta.normalized * speed;
            }
        }

        public void Stop() => stopped = true;

        public void Resume() => stopped = false;

        /// <summary>
        /// Unity's agent follows a path on a baked navigation mesh, with acceleration and turning,
        /// but this stub moves straight at full speed toward the destination and ignores obstacles.
        /// </summary>
        internal void Step(float dt)
        {
            if (!enabled)
                return;
            Vector3 before = transform.position;
            if (!stopped && hasPath)
                transform.position = Vector3.MoveTowards(before, target, speed * dt);
            velocity = (transform.position - before) / dt;
        }
    }
}
