// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Matrix4x4, Mathf, Color, Rect,
// Random), with Unity's conventions: left-handed, +Y up, +Z forward, Euler angles applied Z, then
// X, then Y, angles in degrees.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1})");
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public float sqrMagnitude => x * x + y * y + z * z;

        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static float Angle(Vector3 from, Vector3 to)
        {
            Vector3 a = from.normalized, b = to.normalized;
            if (a == zero || b == zero)
                return 0;
            return (float)(Math.Acos(Math.Clamp(Dot(a, b), -1f, 1f)) * Mathf.Rad2Deg);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 delta = target - current;
            float dist = delta.magnitude;
            if (dist <= maxDistanceDelta || dist == 0)
                return target;
            return current + delta / dist * maxDistanceDelta;
        }

        public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
        {
            float sqr = planeNormal.sqrMagnitude;
            if (sqr < float.Epsilon)
                return vector;
            return vector - planeNormal * (Dot(vector, planeNormal) / sqr);
        }

        public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        /// <summary>A zero quaternion, as scripts build with new Quaternion(), is no rotation.</summary>
        internal Quaternion Normalized()
        {
            double m = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
            if (m < 1e-12)
                return identity;
            return new Quaternion((float)(x / m), (float)(y / m), (float)(z / m), (float)(w / m));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f)
                return identity;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

        public static float Angle(Quaternion a, Quaternion b)
        {
            // Both quaternions are normalized before the dot product in this stub, unlike Unity's
            // Angle, which uses the raw dot of its inputs, so results differ only for quaternions
            // that are not unit length.
            float d = Math.Min(Math.Abs(Dot(a.Normalized(), b.Normalized())), 1f);
            return d > 1f - 1e-6f ? 0 : (float)(Math.Acos(d) * 2 * Mathf.Rad2Deg);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            double half = angle * Mathf.Deg2Rad / 2;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = Normalized();
                double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
                double r02 = 2 * (qx * qz + qw * qy), r22 = 1 - 2 * (qx * qx + qy * qy);
                double r12 = 2 * (qy * qz - qw * qx), r10 = 2 * (qx * qy + qw * qz);
                double r11 = 1 - 2 * (qx * qx + qz * qz), r00 = 1 - 2 * (qy * qy + qz * qz);
                double r20 = 2 * (qx * qz - qw * qy);
                double ex, ey, ez;
                if (Math.Abs(r12) < 0.999999)
                {
                    ex = Math.Asin(-r12);
                    ey = Math.Atan2(r02, r22);
                    ez = Math.Atan2(r10, r11);
                }
                else
                {
                    ex = r12 < 0 ? Math.PI / 2 : -Math.PI / 2;
                    ey = Math.Atan2(-r20, r00);
                    ez = 0;
                }
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
            set { this = Euler(value); }
        }

        static float Wrap(double radians)
        {
            double deg = radians * (180.0 / Math.PI) % 360.0;
            if (deg < 0)
                deg += 360.0;
            float f = (float)deg;
            return f >= 360f ? 0f : f;
        }

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            // A zero forward gives the identity with no message in this stub, unlike Unity, which
            // also returns the identity but logs "Look rotation viewing vector is zero".
            if (f == Vector3.zero)
                return identity;
            Vector3 r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-12f)
                return FromToRotation(Vector3.forward, f);
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }

        static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            // Columns r, u, f form the rotation matrix.
            double m00 = r.x, m01 = u.x, m02 = f.x;
            double m10 = r.y, m11 = u.y, m12 = f.y;
            double m20 = r.z, m21 = u.z, m22 = f.z;
            double trace = m00 + m11 + m22;
            double qx, qy, qz, qw;
            if (trace > 0)
            {
                double s = Math.Sqrt(trace + 1.0) * 2;
                qw = 0.25 * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
                qw = (m21 - m12) / s; qx = 0.25 * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
                qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25 * s; qz = (m12 + m21) / s;
            }
            else
            {
                double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
                qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25 * s;
            }
            return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw).Normalized();
        }

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 a = fromDirection.normalized, b = toDirection.normalized;
            if (a == Vector3.zero || b == Vector3.zero)
                return identity;
            float d = Vector3.Dot(a, b);
            if (d < -0.999999f)
            {
                Vector3 axis = Vector3.Cross(Vector3.right, a);
                if (axis.sqrMagnitude < 1e-6f)
                    axis = Vector3.Cross(Vector3.up, a);
                return AngleAxis(180, axis);
            }
            Vector3 c = Vector3.Cross(a, b);
            return new Quaternion(c.x, c.y, c.z, 1 + d).Normalized();
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (Dot(a, b) < 0)
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t,
                a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Normalized();
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => SlerpUnclamped(a, b, Mathf.Clamp01(t));

        static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            a = a.Normalized();
            b = b.Normalized();
            double d = Dot(a, b);
            if (d < 0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                d = -d;
            }
            if (d > 0.9995)
                return Lerp(a, b, t);
            double theta = Math.Acos(d), s = Math.Sin(theta);
            double wa = Math.Sin((1 - t) * theta) / s, wb = Math.Sin(t * theta) / s;
            return new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb),
                (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb)).Normalized();
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle == 0)
                return to.Normalized();
            return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }

        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1}, {w:F1})");
    }

    /// <summary>Column-vector 4x4 matrix, as Unity's: m[row, column].</summary>
    public struct Matrix4x4
    {
        /// <summary>
        /// A null array reads as the identity through the indexer, so a default Matrix4x4 is the
        /// identity in this stub, unlike Unity, where a default-constructed matrix is all zeros.
        /// </summary>
        float[] m;

        float this[int row, int col]
        {
            get => m == null ? (row == col ? 1 : 0) : m[row * 4 + col];
            set { m ??= Identity(); m[row * 4 + col] = value; }
        }

        static float[] Identity() => new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 r = q * new Vector3(s.x, 0, 0), u = q * new Vector3(0, s.y, 0), f = q * new Vector3(0, 0, s.z);
            return new Matrix4x4 { m = new[] { r.x, u.x, f.x, pos.x, r.y, u.y, f.y, pos.y, r.z, u.z, f.z, pos.z, 0, 0, 0, 1 } };
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var result = new Matrix4x4 { m = new float[16] };
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    float sum = 0;
                    for (int k = 0; k < 4; k++)
                        sum += a[i, k] * b[k, j];
                    result[i, j] = sum;
                }
            return result;
        }

        public Matrix4x4 inverse
        {
            get
            {
                var n = new System.Numerics.Matrix4x4(
                    this[0, 0], this[0, 1], this[0, 2], this[0, 3], this[1, 0], this[1, 1], this[1, 2], this[1, 3],
                    this[2, 0], this[2, 1], this[2, 2], this[2, 3], this[3, 0], this[3, 1], this[3, 2], this[3, 3]);
                System.Numerics.Matrix4x4.Invert(n, out var i);
                return new Matrix4x4 { m = new[] { i.M11, i.M12, i.M13, i.M14, i.M21, i.M22, i.M23, i.M24,
                    i.M31, i.M32, i.M33, i.M34, i.M41, i.M42, i.M43, i.M44 } };
            }
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            float x = this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3];
            float y = this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3];
            float z = this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3];
            float w = this[3, 0] * p.x + this[3, 1] * p.y + this[3, 2] * p.z + this[3, 3];
            return new Vector3(x / w, y / w, z / w);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) => Math.Abs(f);
        public static float Atan(float f) => (float)Math.Atan(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
        /// <summary>As Unity's: 1 for zero.</summary>
        public static float Sign(float f) => f >= 0 ? 1f : -1f;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color cyan => new Color(0, 1, 1, 1);
        public static Color magenta => new Color(1, 0, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int seed
        {
            set { generator = new System.Random(value); }
        }

        /// <summary>The integer form excludes max.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        /// <summary>The float form includes max.</summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

        [Obsolete("Use Random.Range")]
        public static int RandomRange(int min, int max) => Range(min, max);

        [Obsolete("Use Random.Range")]
        public static float RandomRange(float min, float max) => Range(min, max);
    }
}
