// Stand-in for UnityEngine.Physics: ray casts and sphere overlaps against the live colliders, and a
// plain step for rigidbodies.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        /// <summary>
        /// Nothing in the physics step here reads this value, whereas Unity's solver used it for
        /// contacts.
        /// </summary>
        public static float minPenetrationForPenalty { get; set; } = 0.01f;

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            touching.Clear();
        }

        internal static List<Collider> Colliders(int layerMask)
        {
            var list = new List<Collider>();
            foreach (GameObject go in Player.Objects())
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled)
                            list.Add(col);
            return list;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = -1)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
                if (c.Raycast(ray, distance, out RaycastHit hit))
                    hits.Add(hit);
            // Unity returns RaycastAll hits in no set order, but this stub sorts them nearest
            // first, and Raycast below depends on that to report the closest hit.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            return RaycastAll(new Ray(origin, direction), distance);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -1)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -1)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders(-1).FindAll(c => (c.ClosestPointOnBounds(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }

        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Gravity and forces move the non-kinematic bodies; drag slows them. A ball (a sphere on such
        // a body) is pushed out of the solid colliders of every other object, static, kinematic or
        // moving (such as a turning cog's cup or another ball), the other not pushed back, and keeps
        // only the velocity along them. Then trigger contacts raise OnTriggerEnter/Stay/Exit on both
        // objects.
        internal static void Step(float dt)
        {
            foreach (GameObject go in Player.Objects())
            {
                Rigidbody body = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
                if (body != null)
                    body.Step(dt);
                SphereCollider ball = body != null && !body.isKinematic ? go.GetComponent<SphereCollider>() : null;
                if (ball != null && ball.Live && !ball.isTrigger)
                    PushOut(ball, body);
            }
            Triggers();
        }

        private static void PushOut(SphereCollider ball, Rigidbody body)
        {
            foreach (Collider c in Colliders(-1))
            {
                if (c.isTrigger || c.attachedRigidbody == body)
                    continue;
                if (!c.Push(ball.worldCentre, ball.worldRadius, out Vector3 normal, out float depth))
                    continue;
                body.transform.position += normal * depth;
                float into = Vector3.Dot(body.velocity, normal);
                if (into < 0f)
                    body.velocity -= normal * into;
            }
        }

        private static void Triggers()
        {
            List<Collider> all = Colliders(-1);
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all)
            {
                if (a.attachedRigidbody == null)
                    continue;
                foreach (Collider b in all)
                {
                    if (a == b || !(a.isTrigger || b.isTrigger) || a.attachedRigidbody == b.attachedRigidbody)
                        continue;
                    var pair = b.attachedRigidbody != null && b.GetHashCode() < a.GetHashCode() ? (b, a) : (a, b);
                    if (!now.Contains(pair) && Overlap(a, b))
                        now.Add(pair);
                }
            }
            foreach (var pair in now)
                Contact(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching)
                if (!now.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed)
                    Contact(pair, "OnTriggerExit");
            touching = now;
        }

        private static void Contact((Collider, Collider) pair, string message)
        {
            Send(pair.Item1, pair.Item2, message);
            Send(pair.Item2, pair.Item1, message);
        }

        private static void Send(Collider self, Collider other, string message)
        {
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed)
                    Messages.Call(mb, message, other, out bool found);
        }

        private static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa)
                return b.Push(sa.worldCentre, sa.worldRadius, out _, out _);
            if (b is SphereCollider sb)
                return a.Push(sb.worldCentre, sb.worldRadius, out _, out _);
            // When neither collider is a sphere, they count as touching if their world-axis boxes
            // overlap, a looser test than Unity's, which checks the colliders' real shapes.
            Bounds x = a.bounds, y = b.bounds;
            return Mathf.Abs(x.center.x - y.center.x) <= x.extents.x + y.extents.x
                && Mathf.Abs(x.center.y - y.center.y) <= x.extents.y + y.extents.y
                && Mathf.Abs(x.center.z - y.center.z) <= x.extents.z + y.extents.z;
        }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.distance = distance;
        }

        public Collider collider { get; }
        public Vector3 point { get; }
        /// <summary>
        /// Here distance is internal and the struct carries no surface normal, while Unity's
        /// RaycastHit exposes distance publicly and also gives the normal.
        /// </summary>
        internal float distance { get; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
