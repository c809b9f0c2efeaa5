// Stand-in for the Unity engine (not Unity's code): box colliders, rays, rigidbodies and contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min;
        public Vector3 max;
        /// <summary>
        /// Takes the two corners, min and max. Unity's Bounds constructor takes a center and a size
        /// instead, so the same call builds a different box.
        /// </summary>
        public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }

        internal bool Overlaps(Bounds o, float eps) =>
            min.x - eps <= o.max.x && max.x + eps >= o.min.x &&
            min.y - eps <= o.max.y && max.y + eps >= o.min.y &&
            min.z - eps <= o.max.z && max.z + eps >= o.min.z;
    }

    public class Collider : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                enabledFlag = value;
                Engine.Version++;
            }
        }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, transform.position);
        internal virtual bool Raycast(Ray ray, float max, out float distance) { distance = 0; return false; }
    }

    /// <summary>A box in the object's space, turned and scaled with it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 half = size * 0.5f;
                Vector3 pos = transform.position;
                Quaternion rot = transform.rotation;
                Vector3 scale = transform.lossyScale;
                var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                    Vector3 w = pos + rot * Vector3.Scale(scale, center + corner);
                    min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                    max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
                }
                return new Bounds(min, max);
            }
        }

        /// <summary>Slab test in the box's own frame; a ray that starts inside does not hit.</summary>
        internal override bool Raycast(Ray ray, float maxDistance, out float distance)
        {
            distance = 0;
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 scale = transform.lossyScale;
            Vector3 half = Vector3.Scale(size * 0.5f, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)));
            if (half.x <= 0 || half.y <= 0 || half.z <= 0)
                return false;
            Vector3 o = inv * (ray.origin - transform.TransformPoint(center));
            Vector3 d = inv * ray.direction;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z };
            float[] ds = { d.x, d.y, d.z };
            float[] hs = { half.x, half.y, half.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < -hs[i] || os[i] > hs[i])
                        return false;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i];
                float t2 = (hs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < tmin || tmin < 0 || tmin > maxDistance)
                return false;
            distance = tmin;
            return true;
        }
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is filled in. Unity's RaycastHit also carries point, normal and
        /// distance.
        /// </summary>
        public Collider collider { get; internal set; }
    }

    /// <summary>What OnCollisionEnter/Exit receive: the other collider and its object.</summary>
    public class Collision
    {
        /// <summary>
        /// Only the other collider is given. Unity's Collision also reports contact points and
        /// relative velocity.
        /// </summary>
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    /// <summary>
    /// A body moved by MovePosition and by its velocity, which gravity changes; the non-trigger
    /// colliders under it hold it up.
    /// </summary>
    public class Rigidbody : Component
    {
        internal Vector3? pendingMove;
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        /// <summary>Moves the body there at the next physics step.</summary>
        public void MovePosition(Vector3 p) => pendingMove = p;
    }

    public static class Physics
    {
        const float ContactMargin = 0.01f;
        const float StepUp = 0.05f;

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~4;

        static readonly HashSet<(Collider body, Collider other)> touching = new HashSet<(Collider, Collider)>();
        static List<(Collider collider, Rigidbody body)> live = new List<(Collider, Rigidbody)>();
        static List<Rigidbody> bodies = new List<Rigidbody>();
        static int liveVersion = -1;

        internal static void Clear()
        {
            touching.Clear();
            liveVersion = -1;
            gravity = new Vector3(0, -9.81f, 0);
        }

        /// <summary>Enabled colliders of active scene objects with their rigidbodies, and the
        /// rigidbodies; made again only when objects change.</summary>
        static List<(Collider collider, Rigidbody body)> Live()
        {
            if (liveVersion != Engine.Version)
            {
                var components = Engine.AllSceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
                live = components.OfType<Collider>().Where(c => !c.destroyed && c.enabledFlag).Select(c => (c, c.attachedRigidbody)).ToList();
                bodies = components.OfType<Rigidbody>().Where(r => !r.destroyed).ToList();
                liveVersion = Engine.Version;
            }
            return live;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool hit = false;
            float best = float.PositiveInfinity;
            foreach (var (c, _) in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.destroyed)
                    continue;
                if (c.Raycast(ray, maxDistance, out float d) && d < best)
                {
                    best = d;
                    hit = true;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hit;
        }

        /// <summary>One physics step: bodies move and land, then contact messages go out.</summary>
        internal static void Simulate(float dt)
        {
            var colliders = Live().Where(e => !e.collider.destroyed).ToList();
            var bounds = new Dictionary<Collider, Bounds>();
            foreach (var e in colliders)
                bounds[e.collider] = e.collider.bounds;

            foreach (Rigidbody rb in bodies.ToList())
            {
                if (rb.destroyed)
                    continue;
                Move(rb, dt, colliders, bounds);
                foreach (var e in colliders)
                    if (e.body == rb)
                        bounds[e.collider] = e.collider.bounds;
            }

            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders)
            {
                // A pair reports contacts whenever one side has a rigidbody, kinematic or not. In
                // Unity, a kinematic body meeting a static non-trigger collider sends no collision
                // messages.
                if (a.body == null)
                    continue;
                Bounds ba = bounds[a.collider];
                foreach (var b in colliders)
                {
                    if (b.body == a.body || now.Contains((b.collider, a.collider)))
                        continue;
                    // Touching is judged from axis-aligned world bounds grown by ContactMargin.
                    // Turned boxes therefore count as touching whenever those bounds come within
                    // 0.01, unlike Unity, which tests the actual shapes.
                    if (ba.Overlaps(bounds[b.collider], ContactMargin))
                        now.Add((a.collider, b.collider));
                }
            }

            foreach (var pair in touching.ToList())
            {
                if (now.Contains(pair))
                    continue;
                touching.Remove(pair);
                if (Alive(pair.body) && Alive(pair.other))
                    Send(pair, false);
            }
            foreach (var pair in now)
            {
                if (touching.Add(pair))
                    Send(pair, true);
            }
        }

        static bool Alive(Collider c) => !c.destroyed && c.enabledFlag && c.gameObject.activeInHierarchy;

        static void Move(Rigidbody rb, float dt, List<(Collider collider, Rigidbody body)> colliders, Dictionary<Collider, Bounds> bounds)
        {
            Vector3 start = rb.transform.position;
            Vector3 target = rb.pendingMove ?? start;
            rb.pendingMove = null;
            if (!rb.isKinematic)
            {
                if (rb.useGravity)
                    rb.velocity += gravity * dt;
                target += rb.velocity * dt;
                var solid = colliders.Where(e => e.body == rb && !e.collider.isTrigger).Select(e => bounds[e.collider]).ToList();
                if (solid.Count > 0)
                {
                    float bottom = solid.Min(b => b.min.y) - start.y;
                    var shift = new Vector3(target.x - start.x, 0, target.z - start.z);
                    var area = new Bounds(new Vector3(solid.Min(b => b.min.x), 0, solid.Min(b => b.min.z)) + shift,
                                          new Vector3(solid.Max(b => b.max.x), 0, solid.Max(b => b.max.z)) + shift);
                    float before = start.y + bottom;
                    float after = target.y + bottom;
                    float support = float.NegativeInfinity;
                    foreach (var e in colliders)
                    {
                        if (e.collider.isTrigger || e.body == rb)
                            continue;
                        Bounds b = bounds[e.collider];
                        bool under = b.min.x < area.max.x - 0.001f && b.max.x > area.min.x + 0.001f &&
                                     b.min.z < area.max.z - 0.001f && b.max.z > area.min.z + 0.001f;
                        if (under && b.max.y <= before + StepUp && b.max.y > after && b.max.y > support)
                            support = b.max.y;
                    }
                    // Only support from below is applied, by lifting the body onto the highest top
                    // it would sink through. Sideways and upward overlaps are not pushed apart as
                    // Unity's solver would push them.
                    if (!float.IsNegativeInfinity(support))
                    {
                        target.y += support - after;
                        if (rb.velocity.y < 0)
                            rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                    }
                }
            }
            rb.transform.position = target;
        }

        static void Send((Collider body, Collider other) pair, bool enter)
        {
            Collider a = pair.body;
            Collider b = pair.other;
            GameObject bodyObject = a.attachedRigidbody != null ? a.attachedRigidbody.gameObject : a.gameObject;
            if (a.isTrigger || b.isTrigger)
            {
                string msg = enter ? "OnTriggerEnter" : "OnTriggerExit";
                Engine.SendToObject(bodyObject, msg, b);
                if (a.gameObject != bodyObject)
                    Engine.SendToObject(a.gameObject, msg, b);
                Engine.SendToObject(b.gameObject, msg, a);
            }
            else
            {
                string msg = enter ? "OnCollisionEnter" : "OnCollisionExit";
                Engine.SendToObject(bodyObject, msg, new Collision { collider = b });
                Engine.SendToObject(b.gameObject, msg, new Collision { collider = a });
            }
        }
    }
}
