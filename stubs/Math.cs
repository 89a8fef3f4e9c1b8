// Stand-in for the Unity engine: Vector3 and Quaternion, handing the math on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
        public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
        public static Vector3 operator *(Vector3 a, float d) => N.Vector3.Multiply(a, d);
        public static Vector3 operator *(float d, Vector3 a) => N.Vector3.Multiply(a, d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Math.Clamp(t, 0f, 1f));
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
        /// <summary>
        /// A zero vector turns into NaN here, while Unity sets a vector too small to normalize to
        /// zero.
        /// </summary>
        public void Normalize() => this = N.Vector3.Normalize(this);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        private const float Rad = MathF.PI / 180f;
        private N.Quaternion _q;

        private Quaternion(N.Quaternion q)
        {
            _q = q;
        }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity turns about Z, then X, then Y: the order of yaw, pitch and roll.
        public static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * Rad, e.x * Rad, e.z * Rad));
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a._q, b._q, Math.Clamp(t, 0f, 1f)));
        public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a._q));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a._q * b._q);
        public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v, a._q);

        public Vector3 eulerAngles
        {
            get
            {
                var (x, y, z, w) = (_q.X, _q.Y, _q.Z, _q.W);
                var pitch = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f));
                var yaw = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                var roll = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        private static float Degrees(float radians) => (radians / Rad % 360 + 360) % 360;
        public override string ToString() => eulerAngles.ToString();
    }
}
