// Stand-in for UnityEngine.Camera: a perspective or orthographic projection through its pixel rect.
// Rendering draws nothing but the background colour into the target texture.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private static readonly List<Camera> all = new List<Camera>();
        private Rect? _pixelRect;

        public Camera()
        {
            all.Add(this);
        }

        /// <summary>
        /// Internal here, whereas Unity's fieldOfView is public; the 60-degree default matches
        /// Unity's.
        /// </summary>
        internal float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float near { get { return nearClipPlane; } }
        public float far { get { return farClipPlane; } }
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }

        public Rect pixelRect
        {
            // With nothing set this is the whole screen, whereas Unity derives it from the
            // camera's normalized viewport rect.
            get { return _pixelRect ?? new Rect(0f, 0f, Screen.width, Screen.height); }
            set { _pixelRect = value; }
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in All())
                    if (c.enabled && c.gameObject.tag == "MainCamera")
                        return c;
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        // The enabled cameras on active objects, the highest depth first.
        internal static List<Camera> All()
        {
            all.RemoveAll(c => c.destroyed);
            List<Camera> live = all.FindAll(c => c.gameObject.activeInHierarchy);
            live.Sort((a, b) => b.depth.CompareTo(a.depth));
            return live;
        }

        internal static void Reset()
        {
            all.Clear();
        }

        /// <summary>
        /// Private here, whereas Unity's aspect is public and settable; here it is always the pixel
        /// rect's width over its height.
        /// </summary>
        private float aspect { get { return pixelRect.width / pixelRect.height; } }
        private float tanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // The point in the camera's own axes (z forward) that the screen point shows at distance z.
        private Vector3 ScreenToLocal(Vector3 p, float z)
        {
            Rect r = pixelRect;
            float vx = (p.x - r.x) / r.width * 2f - 1f;
            float vy = (p.y - r.y) / r.height * 2f - 1f;
            if (orthographic)
                return new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, z);
            return new Vector3(vx * tanHalf * aspect * z, vy * tanHalf * z, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ScreenToLocal(position, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 nearPoint = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 direction = orthographic ? transform.forward : nearPoint - transform.position;
            return new Ray(nearPoint, direction);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float vx, vy;
            if (orthographic)
            {
                vx = local.x / (orthographicSize * aspect);
                vy = local.y / orthographicSize;
            }
            else
            {
                vx = local.x / (local.z * tanHalf * aspect);
                vy = local.y / (local.z * tanHalf);
            }
            Rect r = pixelRect;
            return new Vector3(r.x + (vx + 1f) * 0.5f * r.width, r.y + (vy + 1f) * 0.5f * r.height, local.z);
        }

        // World to camera space, which looks down its negative z axis.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Matrix4x4 flip = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, -1f));
                return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            }
        }

        public void Render()
        {
            if (targetTexture != null)
                targetTexture.fill = backgroundColor;
        }
    }
}
