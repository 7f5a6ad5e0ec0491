// Stand-in for UnityEngine.Matrix4x4: a 4x4 matrix acting on column vectors (TRS, camera and projection matrices).
using System;
using Numeric = System.Numerics.Matrix4x4;

namespace UnityEngine
{
    public struct Matrix4x4
    {
        // Entry (row r, column c) is m.M[r+1][c+1]; products and inverses do not depend on the
        // vector convention, so System.Numerics does them.
        internal Numeric m;

        internal Matrix4x4(Numeric m) { this.m = m; }

        internal static Matrix4x4 identity { get { return new Matrix4x4(Numeric.Identity); } }

        internal float this[int row, int column]
        {
            get { return m[row, column]; }
            set { m[row, column] = value; }
        }

        internal Matrix4x4 inverse
        {
            get
            {
                Numeric result;
                return Numeric.Invert(m, out result) ? new Matrix4x4(result) : new Matrix4x4(new Numeric());
            }
        }

        public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
        {
            return new Matrix4x4(lhs.m * rhs.m);
        }

        // Translation * rotation * scale: scales, then rotates, then moves a point.
        internal static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 c0 = q * new Vector3(s.x, 0f, 0f);
            Vector3 c1 = q * new Vector3(0f, s.y, 0f);
            Vector3 c2 = q * new Vector3(0f, 0f, s.z);
            return new Matrix4x4(new Numeric(
                c0.x, c1.x, c2.x, pos.x,
                c0.y, c1.y, c2.y, pos.y,
                c0.z, c1.z, c2.z, pos.z,
                0f, 0f, 0f, 1f));
        }

        // OpenGL-style projection: camera looks down -z, clip space z in [-1, 1]; fov is vertical, in degrees.
        internal static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float f = 1f / (float)Math.Tan(fov * Mathf.Deg2Rad * 0.5f);
            float depth = zNear - zFar;
            return new Matrix4x4(new Numeric(
                f / aspect, 0f, 0f, 0f,
                0f, f, 0f, 0f,
                0f, 0f, (zFar + zNear) / depth, 2f * zFar * zNear / depth,
                0f, 0f, -1f, 0f));
        }

        internal static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            return new Matrix4x4(new Numeric(
                2f / (right - left), 0f, 0f, -(right + left) / (right - left),
                0f, 2f / (top - bottom), 0f, -(top + bottom) / (top - bottom),
                0f, 0f, -2f / (zFar - zNear), -(zFar + zNear) / (zFar - zNear),
                0f, 0f, 0f, 1f));
        }

        // Full projective transform of a point (divides by w).
        internal Vector3 MultiplyPoint(Vector3 p)
        {
            Vector3 v = MultiplyPoint3x4(p);
            float w = m.M41 * p.x + m.M42 * p.y + m.M43 * p.z + m.M44;
            return w != 0f ? v / w : v;
        }

        // Affine transform of a point (rotation, scale and translation; no projection).
        internal Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return MultiplyVector(p) + new Vector3(m.M14, m.M24, m.M34);
        }

        // Transform of a direction (the 3x3 part only).
        public Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(
                m.M11 * v.x + m.M12 * v.y + m.M13 * v.z,
                m.M21 * v.x + m.M22 * v.y + m.M23 * v.z,
                m.M31 * v.x + m.M32 * v.y + m.M33 * v.z);
        }
    }
}
