// Stand-in for the Unity engine: colliders with simple bounds, trigger messages from an overlap test each frame, raycasts, Rigidbody, CharacterController.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Colliders are approximated by spheres or axis-aligned bounds. Once per frame, Simulate tests
    /// every pair in which at least one collider is a trigger and one can move. It sends Enter,
    /// Stay or Exit by comparing this frame's set of touching pairs with the last frame's set.
    /// Raycasts test each live collider on the mask and sort the hits by distance.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    [Serializable]
    public struct LayerMask
    {
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
        /// <summary>
        /// Only "Default" and "UI" are known here. Any other name, including Unity's built-in
        /// "Ignore Raycast" and "Water", gives -1 and is dropped from GetMask.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : layerName == "UI" ? 5 : -1;
        public static string LayerToName(int layer) => layer == 0 ? "Default" : layer == 5 ? "UI" : "";
        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | (1 << l));
    }

    public class Collider : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set => enabledValue = value;
        }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Physics.RaycastOne(this, ray, maxDistance, out hitInfo);
        internal bool Live => !destroyed && enabledValue && gameObject.activeInHierarchy;
        internal virtual bool IsSphere(out Vector3 center, out float radius) { center = default; radius = 0f; return false; }
        protected static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// Scales the size but ignores rotation, so a rotated box keeps its unrotated extents.
        /// Unity's bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds
        {
            get { IsSphere(out Vector3 c, out float r); return new Bounds(c, Vector3.one * (r * 2f)); }
        }
        internal override bool IsSphere(out Vector3 c, out float r)
        {
            c = transform.TransformPoint(center);
            r = radius * MaxAbs(transform.lossyScale);
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * MaxAbs(s);
                Vector3 size = Vector3.one * (r * 2f);
                size[direction] = Math.Max(height * Math.Abs(s[direction]), r * 2f);
                return new Bounds(transform.TransformPoint(center), size);
            }
        }
    }

    /// <summary>
    /// With no mesh here, its bounds are the zero-size box at its position inherited from Collider.
    /// Unity uses the bounds of the mesh.
    /// </summary>
    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
                return new Bounds(transform.TransformPoint(center), new Vector3(r * 2f, Math.Max(height * Math.Abs(s.y), r * 2f), r * 2f));
            }
        }
        // No level geometry in the stand-in: the move is taken whole.
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            collisionFlags = CollisionFlags.None;
            isGrounded = false;
            return collisionFlags;
        }
        /// <summary>
        /// Unlike Unity's SimpleMove, no gravity is added and isGrounded is never set, so this
        /// always returns false.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                default: velocity += force / mass * Time.fixedDeltaTime; break;
            }
        }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        /// <summary>
        /// Empty here. In Unity it wakes a sleeping body.
        /// </summary>
        public void WakeUp() { }
    }

    public static class Physics
    {
        public static bool queriesHitTriggers { get; set; } = true;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 4;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> LiveColliders() => EngineLoop.Live<Collider>().Where(c => c.Live);

        static bool Overlap(Collider a, Collider b)
        {
            bool sa = a.IsSphere(out Vector3 ca, out float ra), sb = b.IsSphere(out Vector3 cb, out float rb);
            if (sa && sb) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
            if (sa) return (b.bounds.ClosestPoint(ca) - ca).sqrMagnitude <= ra * ra;
            if (sb) return (a.bounds.ClosestPoint(cb) - cb).sqrMagnitude <= rb * rb;
            return a.bounds.Intersects(b.bounds);
        }

        // Once per frame: OnTriggerEnter/Stay/Exit(Collider) to the scripts of both objects (and of their rigidbodies' objects).
        internal static void Simulate()
        {
            Collider[] live = LiveColliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject) continue;
                    // As in Unity, one of the two must move: a Rigidbody or a CharacterController.
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            }
            var before = touching;
            touching = now;
            foreach (var pair in now) Send(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in before)
            {
                if (!now.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed) Send(pair, "OnTriggerExit");
            }
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            SendTo(pair.a, pair.b, message);
            SendTo(pair.b, pair.a, message);
        }

        static void SendTo(Collider self, Collider other, string message)
        {
            if (self.destroyed || other.destroyed) return;
            GameObject go = self.gameObject;
            Messages.SendToObject(go, message, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) Messages.SendToObject(rb.gameObject, message, other);
        }

        internal static void Clear() => touching.Clear();

        internal static bool RaycastOne(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            float distance;
            if (c.IsSphere(out Vector3 center, out float radius))
            {
                Vector3 oc = ray.origin - center;
                float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - radius * radius, disc = b * b - q;
                if (disc < 0f) return false;
                distance = -b - (float)Math.Sqrt(disc);
                // A ray that starts inside the sphere hits at distance 0 here. Unity's raycasts do
                // not detect a collider that contains the ray's origin.
                if (distance < 0f) distance = q <= 0f ? 0f : -1f;
                if (distance < 0f) return false;
            }
            else if (!c.bounds.IntersectRay(ray, out distance)) return false;
            if (distance > maxDistance) return false;
            Vector3 point = ray.GetPoint(distance);
            // The normal points away from the bounds center rather than along the surface, so on a
            // box it is generally not the face normal that Unity returns.
            Vector3 n = point - c.bounds.center;
            hit = new RaycastHit { point = point, distance = distance, collider = c, normal = n.sqrMagnitude > 0f ? n.normalized : -ray.direction };
            return true;
        }

        static bool Hits(Collider c, int layerMask, QueryTriggerInteraction q) =>
            ((1 << c.gameObject.layer) & layerMask) != 0
            && (!c.isTrigger || q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers));

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders())
            {
                if (Hits(c, layerMask, q) && RaycastOne(c, ray, maxDistance, out RaycastHit h)) hits.Add(h);
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            LiveColliders().Where(c => Hits(c, layerMask, q) && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
    }
}
