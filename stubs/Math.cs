// Stand-in for XNA Framework 3.1 (not the real library): the math types, for real,
// handing on to System.Numerics. Public fields so that XmlSerializer round-trips them.
using System;
using N = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;
        public Vector2(float x, float y) { X = x; Y = y; }
        public static Vector2 Zero { get { return new Vector2(); } }
        public static Vector2 Transform(Vector2 v, Matrix m)
        {
            N.Vector2 r = N.Vector2.Transform(new N.Vector2(v.X, v.Y), m.ToNumerics());
            return new Vector2(r.X, r.Y);
        }
    }

    public struct Vector3 : IEquatable<Vector3>
    {
        public float X;
        public float Y;
        public float Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        internal Vector3(N.Vector3 v) { X = v.X; Y = v.Y; Z = v.Z; }
        internal N.Vector3 ToNumerics() { return new N.Vector3(X, Y, Z); }

        public static Vector3 Zero { get { return new Vector3(); } }
        public float Length() { return ToNumerics().Length(); }
        public void Normalize() { this = new Vector3(N.Vector3.Normalize(ToNumerics())); }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(N.Vector3.Cross(a.ToNumerics(), b.ToNumerics())); }
        public static float Dot(Vector3 a, Vector3 b) { return N.Vector3.Dot(a.ToNumerics(), b.ToNumerics()); }
        public static Vector3 Transform(Vector3 v, Matrix m) { return new Vector3(N.Vector3.Transform(v.ToNumerics(), m.ToNumerics())); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
        public static Vector3 operator *(Vector3 a, float s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }
        public static Vector3 operator /(Vector3 a, float s) { return new Vector3(a.X / s, a.Y / s, a.Z / s); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public bool Equals(Vector3 other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector3 && this == (Vector3)obj; }
        public override int GetHashCode() { return ToNumerics().GetHashCode(); }
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;
        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        internal N.Vector4 ToNumerics() { return new N.Vector4(X, Y, Z, W); }
        internal Vector4(N.Vector4 v) { X = v.X; Y = v.Y; Z = v.Z; W = v.W; }
        public void Normalize() { this = new Vector4(N.Vector4.Normalize(ToNumerics())); }
        public static Vector4 Lerp(Vector4 a, Vector4 b, float t) { return new Vector4(N.Vector4.Lerp(a.ToNumerics(), b.ToNumerics(), t)); }
        public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.ToNumerics() + b.ToNumerics()); }
    }

    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        internal Matrix(N.Matrix4x4 m)
        {
            M11 = m.M11; M12 = m.M12; M13 = m.M13; M14 = m.M14;
            M21 = m.M21; M22 = m.M22; M23 = m.M23; M24 = m.M24;
            M31 = m.M31; M32 = m.M32; M33 = m.M33; M34 = m.M34;
            M41 = m.M41; M42 = m.M42; M43 = m.M43; M44 = m.M44;
        }
        internal N.Matrix4x4 ToNumerics()
        {
            return new N.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
        }

        public static Matrix Identity { get { return new Matrix(N.Matrix4x4.Identity); } }
        public Vector3 Up { get { return new Vector3(M21, M22, M23); } }
        public Vector3 Down { get { return -Up; } }
        public Vector3 Right { get { return new Vector3(M11, M12, M13); } }
        public Vector3 Left { get { return -Right; } }
        public Vector3 Backward { get { return new Vector3(M31, M32, M33); } }
        public Vector3 Forward { get { return -Backward; } }

        public static Matrix operator *(Matrix a, Matrix b) { return new Matrix(a.ToNumerics() * b.ToNumerics()); }
        public static Matrix Multiply(Matrix a, Matrix b) { return a * b; }
        public static Matrix Transpose(Matrix m) { return new Matrix(N.Matrix4x4.Transpose(m.ToNumerics())); }
        /// <summary>
        /// Internal here, where XNA's Matrix.Invert is public; the success flag from
        /// System.Numerics is dropped, so a singular matrix comes back filled with NaN.
        /// </summary>
        internal static Matrix Invert(Matrix m)
        {
            N.Matrix4x4 r;
            N.Matrix4x4.Invert(m.ToNumerics(), out r);
            return new Matrix(r);
        }
        public static Matrix CreateFromAxisAngle(Vector3 axis, float angle) { return new Matrix(N.Matrix4x4.CreateFromAxisAngle(axis.ToNumerics(), angle)); }
        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll) { return new Matrix(N.Matrix4x4.CreateFromYawPitchRoll(yaw, pitch, roll)); }
        public static Matrix CreateRotationX(float r) { return new Matrix(N.Matrix4x4.CreateRotationX(r)); }
        public static Matrix CreateRotationY(float r) { return new Matrix(N.Matrix4x4.CreateRotationY(r)); }
        public static Matrix CreateRotationZ(float r) { return new Matrix(N.Matrix4x4.CreateRotationZ(r)); }
        public static Matrix CreateTranslation(Vector3 p) { return new Matrix(N.Matrix4x4.CreateTranslation(p.ToNumerics())); }
        public static Matrix CreateTranslation(float x, float y, float z) { return new Matrix(N.Matrix4x4.CreateTranslation(x, y, z)); }
        public static Matrix CreateLookAt(Vector3 eye, Vector3 target, Vector3 up) { return new Matrix(N.Matrix4x4.CreateLookAt(eye.ToNumerics(), target.ToNumerics(), up.ToNumerics())); }
        public static Matrix CreatePerspectiveFieldOfView(float fov, float aspect, float near, float far) { return new Matrix(N.Matrix4x4.CreatePerspectiveFieldOfView(fov, aspect, near, far)); }
    }

    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float TwoPi = (float)(Math.PI * 2);
        public const float PiOver2 = (float)(Math.PI / 2);
        public static float ToRadians(float degrees) { return degrees * (Pi / 180f); }
        public static float ToDegrees(float radians) { return radians * (180f / Pi); }
    }

    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;
        public BoundingSphere(Vector3 center, float radius) { Center = center; Radius = radius; }
        public bool Intersects(BoundingSphere other)
        {
            float r = Radius + other.Radius;
            Vector3 d = Center - other.Center;
            return Vector3.Dot(d, d) <= r * r;
        }
    }

    public struct Ray
    {
        public Vector3 Position;
        public Vector3 Direction;
        public Ray(Vector3 position, Vector3 direction) { Position = position; Direction = direction; }

        /// <summary>Distance along the ray to the sphere, 0 when it starts inside, null when it misses.</summary>
        public float? Intersects(BoundingSphere sphere)
        {
            Vector3 toCenter = sphere.Center - Position;
            float dist2 = Vector3.Dot(toCenter, toCenter);
            float r2 = sphere.Radius * sphere.Radius;
            if (dist2 <= r2) return 0f;
            float along = Vector3.Dot(toCenter, Direction) / Direction.Length();
            if (along < 0) return null;
            float miss2 = dist2 - along * along;
            if (miss2 > r2) return null;
            return along - (float)Math.Sqrt(r2 - miss2);
        }
    }
}
