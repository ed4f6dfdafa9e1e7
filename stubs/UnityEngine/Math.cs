// Stand-in for Unity's math types (old 3.x API); System.Numerics does the math.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float sqrMagnitude { get { return ((N.Vector3)this).LengthSquared(); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
        public static Vector3 operator *(Vector3 a, float d) { return (N.Vector3)a * d; }
        public static float SqrMagnitude(Vector3 a) { return a.sqrMagnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return N.Vector3.Lerp(a, b, Mathf.Clamp(t, 0, 1)); }

        public static Vector3 ClampMagnitude(Vector3 v, float maxLength)
        {
            return v.sqrMagnitude > maxLength * maxLength ? N.Vector3.Normalize(v) * maxLength : v;
        }

        /// <summary>
        /// Prints two decimals in the invariant culture; Unity's Vector3.ToString of the 3.x era
        /// prints one decimal, so printed positions differ from what Unity would show.
        /// </summary>
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        N.Quaternion q;
        public static implicit operator N.Quaternion(Quaternion r) { return r.q; }
        public static implicit operator Quaternion(N.Quaternion q) { return new Quaternion { q = q }; }

        public static Quaternion identity { get { return N.Quaternion.Identity; } }

        /// <summary>Unity's order: z, then x, then y, in degrees; the same as yaw, pitch, roll.</summary>
        public static Quaternion Euler(Vector3 e)
        {
            return N.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad);
        }

        /// <summary>Each angle in degrees, 0 to 360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                N.Quaternion r = this;
                float pitch = MathF.Asin(Math.Clamp(2 * (r.W * r.X - r.Y * r.Z), -1, 1));
                float yaw = MathF.Atan2(2 * (r.X * r.Z + r.W * r.Y), 1 - 2 * (r.X * r.X + r.Y * r.Y));
                float roll = MathF.Atan2(2 * (r.X * r.Y + r.W * r.Z), 1 - 2 * (r.X * r.X + r.Z * r.Z));
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        static float Degrees(float radians) { return Mathf.Repeat(radians * Mathf.Rad2Deg, 360); }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return N.Quaternion.Lerp(a, b, Mathf.Clamp(t, 0, 1)); }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Min(Math.Abs(N.Quaternion.Dot(a, b)), 1);
            return MathF.Acos(dot) * 2 * Mathf.Rad2Deg;
        }
    }

    public struct Matrix4x4
    {
        N.Matrix4x4 m;

        /// <summary>Unity multiplies column vectors, so a * b applies b first.</summary>
        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) { return new Matrix4x4 { m = b.m * a.m }; }

        public static Matrix4x4 Scale(Vector3 s) { return new Matrix4x4 { m = N.Matrix4x4.CreateScale(s) }; }

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4 { m = N.Matrix4x4.CreateScale(scale) * N.Matrix4x4.CreateFromQuaternion(rotation) * N.Matrix4x4.CreateTranslation(position) };
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Repeat(float t, float length) { return t - MathF.Floor(t / length) * length; }

        /// <summary>Lerps by the shorter way round.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            if (delta > 180) delta -= 360;
            return a + delta * Clamp(t, 0, 1);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();
        public static int Range(int min, int max) { return source.Next(min, max); }

        public static Vector3 insideUnitSphere
        {
            get
            {
                N.Vector3 p;
                do p = new N.Vector3(Next(), Next(), Next()); while (p.LengthSquared() > 1);
                return p;
            }
        }

        public static Quaternion rotation
        {
            get { return N.Quaternion.Normalize(new N.Quaternion(Next(), Next(), Next(), Next())); }
        }

        static float Next() { return (float)source.NextDouble() * 2 - 1; }
    }
}
