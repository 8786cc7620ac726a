// Stand-in for the Unity engine's math types (UnityEngine.Vector2, Vector3, Quaternion, Color, Color32, Rect,
// Matrix4x4, Mathf, Random): the members the game calls, with Unity's meaning.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public void Normalize() { this = normalized; }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    /// <summary>
    /// Kept as the Euler angles it was made from; x, y, z, w are the quaternion's components.
    /// </summary>
    public struct Quaternion {
        /// <summary>
        /// A default Quaternion here reads as identity (x, y and z are 0 and w is 1, from Euler
        /// angles of zero), unlike Unity, where default(Quaternion) has all four components zero.
        /// </summary>
        internal Vector3 euler;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(Vector3 e) { return new Quaternion { euler = e }; }
        double[] Q() {
            double r = Math.PI / 360;
            double cx = Math.Cos(euler.x * r), sx = Math.Sin(euler.x * r);
            double cy = Math.Cos(euler.y * r), sy = Math.Sin(euler.y * r);
            double cz = Math.Cos(euler.z * r), sz = Math.Sin(euler.z * r);
            // Unity applies z, then x, then y.
            return new[] {
                sx * cy * cz + cx * sy * sz, cx * sy * cz - sx * cy * sz,
                cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz };
        }
        public float x { get { return (float)Q()[0]; } }
        public float y { get { return (float)Q()[1]; } }
        public float z { get { return (float)Q()[2]; } }
        public float w { get { return (float)Q()[3]; } }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color gray { get { return new Color(.5f, .5f, .5f, 1); } }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Color32 {
        public byte r, g, b, a;
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Matrix4x4 {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
        public float this[int row, int col] {
            get { return (float)typeof(Matrix4x4).GetField("m" + row + col).GetValue(this); }
            set { object o = this; typeof(Matrix4x4).GetField("m" + row + col).SetValue(o, value); this = (Matrix4x4)o; }
        }
        public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }
        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
            var m = new Matrix4x4();
            for(int i = 0; i < 4; i++) {
                for(int j = 0; j < 4; j++) {
                    float s = 0;
                    for(int k = 0; k < 4; k++) {
                        s += a[i, k] * b[k, j];
                    }
                    m[i, j] = s;
                }
            }
            return m;
        }
        public Vector3 MultiplyPoint3x4(Vector3 p) {
            return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13,
                m20 * p.x + m21 * p.y + m22 * p.z + m23);
        }
        /// <summary>
        /// The rigid transform of a position and rotation, and its inverse.
        /// </summary>
        internal static Matrix4x4 Rigid(Vector3 pos, Quaternion q, bool inverse) {
            float x = q.x, y = q.y, z = q.z, w = q.w;
            var r = new float[3, 3] {
                { 1 - 2 * (y * y + z * z), 2 * (x * y - z * w), 2 * (x * z + y * w) },
                { 2 * (x * y + z * w), 1 - 2 * (x * x + z * z), 2 * (y * z - x * w) },
                { 2 * (x * z - y * w), 2 * (y * z + x * w), 1 - 2 * (x * x + y * y) } };
            var m = identity;
            for(int i = 0; i < 3; i++) {
                for(int j = 0; j < 3; j++) {
                    m[i, j] = inverse ? r[j, i] : r[i, j];
                }
            }
            Vector3 t = inverse ? -new Vector3(m.m00 * pos.x + m.m01 * pos.y + m.m02 * pos.z,
                m.m10 * pos.x + m.m11 * pos.y + m.m12 * pos.z, m.m20 * pos.x + m.m21 * pos.y + m.m22 * pos.z) : pos;
            m.m03 = t.x; m.m13 = t.y; m.m23 = t.z;
            return m;
        }
    }

    public static class Mathf {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public static class Random {
        internal static System.Random rng = new System.Random();
        /// <summary>
        /// The integer form excludes max, the float form includes it.
        /// </summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max comes out only through float rounding, unlike Unity,
        /// whose float Range can return max itself.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
