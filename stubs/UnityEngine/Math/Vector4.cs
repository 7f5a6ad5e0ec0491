// Stand-in for UnityEngine.Vector4: a 4-component vector (text margins, points carried as 4-D).
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Four floats converting implicitly to and from Vector3, with w dropped or set to 0.
    /// </summary>
    public struct Vector4
    {
        public float x;
        internal float y;
        internal float z;
        internal float w;

        internal Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public Vector4 normalized
        {
            get
            {
                float length = Mathf.Sqrt(x * x + y * y + z * z + w * w);
                return length > 1e-5f
                    ? new Vector4(x / length, y / length, z / length, w / length)
                    : new Vector4(0f, 0f, 0f, 0f);
            }
        }

        public static Vector4 operator -(Vector4 a, Vector4 b)
        {
            return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
        }

        public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }
        public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
        }
    }
}
