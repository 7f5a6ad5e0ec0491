// Stand-in for UnityEngine.Quaternion: unit rotations; Euler angles in degrees, applied Z, then X, then Y.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Rotations as raw x, y, z, w; Euler chains AngleAxis turns, and eulerAngles and LookRotation
    /// go through QuaternionMatrix.
    /// </summary>
    public struct Quaternion
    {
        internal float x;
        internal float y;
        internal float z;
        internal float w;

        internal Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            if (axis.sqrMagnitude == 0f)
                return identity;
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        // Euler angles in [0, 360) with x in [0, 90] or [270, 360); Euler(eulerAngles) gives this rotation.
        internal Vector3 eulerAngles { get { return QuaternionMatrix.ToEuler(this); } }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // A zero forward returns identity here without the message Unity logs for a zero
            // viewing vector.
            return QuaternionMatrix.LookRotation(forward, upwards);
        }

        internal static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = Dot(q, q);
            return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity;
        }

        internal Quaternion Normalized()
        {
            float n = Mathf.Sqrt(Dot(this, this));
            return n > 1e-9f ? new Quaternion(x / n, y / n, z / n, w / n) : identity;
        }

        // Normalised linear blend along the shorter way; t is clamped to [0, 1].
        public static Quaternion Lerp(Quaternion from, Quaternion to, float t)
        {
            t = Mathf.Clamp01(t);
            float sign = Dot(from, to) < 0f ? -1f : 1f;
            float u = 1f - t, v = t * sign;
            return new Quaternion(from.x * u + to.x * v, from.y * u + to.y * v,
                from.z * u + to.z * v, from.w * u + to.w * v).Normalized();
        }

        // Constant-speed blend along the shorter arc; t is clamped to [0, 1].
        public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
        {
            t = Mathf.Clamp01(t);
            double cos = Dot(from, to);
            double sign = cos < 0.0 ? -1.0 : 1.0;
            cos *= sign;
            if (cos > 0.9995)
                return Lerp(from, to, t);
            double angle = Math.Acos(cos);
            double sin = Math.Sin(angle);
            float u = (float)(Math.Sin((1.0 - t) * angle) / sin);
            float v = (float)(Math.Sin(t * angle) / sin * sign);
            return new Quaternion(from.x * u + to.x * v, from.y * u + to.y * v,
                from.z * u + to.z * v, from.w * u + to.w * v).Normalized();
        }

        // Turns from toward to by at most maxDegreesDelta degrees.
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = (float)(2.0 * Math.Acos(Math.Min(1.0, Math.Abs(Dot(from, to))))) * Mathf.Rad2Deg;
            // Unity counts rotations within a small dot tolerance as equal and steps with
            // SlerpUnclamped; here only an angle of exactly 0 returns to, and Slerp clamps t, so a
            // negative maxDegreesDelta yields from instead of turning away.
            return angle == 0f ? to : Slerp(from, to, Mathf.Min(1f, maxDegreesDelta / angle));
        }

        // lhs * rhs rotates by rhs first, then by lhs.
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y - lhs.x * rhs.z + lhs.y * rhs.w + lhs.z * rhs.x,
                lhs.w * rhs.z + lhs.x * rhs.y - lhs.y * rhs.x + lhs.z * rhs.w,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 u = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 t = Vector3.Cross(u, point) * 2f;
            return point + t * rotation.w + Vector3.Cross(u, t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
        }
    }
}
