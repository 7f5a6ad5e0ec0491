// Stand-ins for the engine's colliders: a box, a sphere and a mesh (taken as a unit box), each hit by
// rays in its own local space.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        internal virtual Vector3 localCenter { get { return Vector3.zero; } }
        internal virtual Vector3 localSize { get { return Vector3.one; } }

        // The world box around the collider's local box.
        public Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 e = localSize * 0.5f;
                var b = new Bounds(m.MultiplyPoint3x4(localCenter), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    b.Encapsulate(m.MultiplyPoint3x4(localCenter + corner));
                }
                return b;
            }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            return bounds.ClosestPoint(position);
        }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        // The distance along the ray (same units as the world) at which it enters the collider.
        internal bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            if (!HitLocal(o, d, out float t) || t > maxDistance)
                return false;
            hit = new RaycastHit(this, ray.origin + ray.direction * t, t);
            return true;
        }

        // As in the engine, a ray that starts inside a collider does not hit it.
        internal virtual bool HitLocal(Vector3 o, Vector3 d, out float t)
        {
            var box = new Bounds(localCenter, localSize);
            t = 0f;
            if (box.Contains(o) || d.sqrMagnitude == 0f || !box.IntersectRay(new Ray(o, d), out t))
                return false;
            // Bounds.IntersectRay measures along the unit local direction; the world ray's is longer or shorter.
            t /= d.magnitude;
            return true;
        }

        // How deep a sphere (world centre and radius) sinks into this box, and the way out of it:
        // from the nearest point when the centre is outside, through the nearest face when inside.
        internal virtual bool Push(Vector3 centre, float radius, out Vector3 normal, out float depth)
        {
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            Vector3 p = transform.worldToLocalMatrix.MultiplyPoint3x4(centre);
            var box = new Bounds(localCenter, localSize);
            Vector3 q = box.ClosestPoint(p);
            normal = Vector3.zero;
            depth = Mathf.Infinity;
            if (q != p)
            {
                Vector3 d = centre - toWorld.MultiplyPoint3x4(q);
                normal = d.normalized;
                depth = radius - d.magnitude;
                return depth > 0f;
            }
            Vector3[] axes = { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
            foreach (Vector3 a in axes)
            {
                float gap = Vector3.Dot(box.extents, new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z))) - Vector3.Dot(p - box.center, a);
                float world = toWorld.MultiplyVector(a * gap).magnitude;
                if (world < depth)
                {
                    depth = world;
                    normal = toWorld.MultiplyVector(a).normalized;
                }
            }
            depth += radius;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 localCenter { get { return center; } }
        internal override Vector3 localSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 localCenter { get { return center; } }
        /// <summary>
        /// Bounds come from this cube turned by the transform, so a sphere rotated 45 degrees about
        /// y with radius 0.5 gets x and z extents of about 0.707 instead of Unity's 0.5. In Unity,
        /// sphere bounds are the centre plus or minus the world radius at any rotation.
        /// </summary>
        internal override Vector3 localSize { get { return Vector3.one * (radius * 2f); } }
        internal Vector3 worldCentre { get { return transform.localToWorldMatrix.MultiplyPoint3x4(center); } }

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override bool Push(Vector3 centre, float radius, out Vector3 normal, out float depth)
        {
            Vector3 d = centre - worldCentre;
            normal = d.sqrMagnitude > 0f ? d.normalized : Vector3.up;
            depth = radius + worldRadius - d.magnitude;
            return depth > 0f;
        }

        internal override bool HitLocal(Vector3 o, Vector3 d, out float t)
        {
            Vector3 oc = o - center;
            float a = Vector3.Dot(d, d);
            float b = 2f * Vector3.Dot(d, oc);
            float c = Vector3.Dot(oc, oc) - radius * radius;
            float disc = b * b - 4f * a * c;
            t = 0f;
            if (a == 0f || disc < 0f || c <= 0f)
                return false;
            t = (-b - Mathf.Sqrt(disc)) / (2f * a);
            return t >= 0f;
        }
    }

    /// <summary>
    /// Unity's MeshCollider follows its mesh's triangles, but this one has no mesh. Rays, bounds
    /// and pushes use the base class's unit box centred on the object's origin.
    /// </summary>
    public class MeshCollider : Collider { }
}
