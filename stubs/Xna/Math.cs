// Stands in for Microsoft XNA Framework 3.1 (not served by any registry): the math types the game
// uses, doing the real arithmetic.
using System;

namespace Microsoft.Xna.Framework
{
    public record struct Vector2(float X, float Y)
    {
        public static Vector2 Zero { get { return new Vector2(0, 0); } }
        public static Vector2 One { get { return new Vector2(1, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
        public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.X * s, a.Y * s); }
        public static Vector2 operator /(Vector2 a, float s) { return new Vector2(a.X / s, a.Y / s); }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }
    }

    public record struct Vector3(float X, float Y, float Z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator *(float s, Vector3 a) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }

        internal static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }
        internal static Vector3 Normalize(Vector3 a) { return (1f / (float)Math.Sqrt(Dot(a, a))) * a; }
    }

    public record struct Point(int X, int Y)
    {
        public static Point Zero { get { return new Point(0, 0); } }
    }

    public record struct Rectangle(int X, int Y, int Width, int Height)
    {
        public int Left { get { return X; } }
        public int Right { get { return X + Width; } }
        public int Top { get { return Y; } }
        public int Bottom { get { return Y + Height; } }
        public Point Center { get { return new Point(X + Width / 2, Y + Height / 2); } }

        /// <summary>
        /// Rectangles that only share an edge do not intersect.
        /// </summary>
        public bool Intersects(Rectangle other)
        {
            return other.Left < Right && Left < other.Right && other.Top < Bottom && Top < other.Bottom;
        }

        public bool Contains(Point point)
        {
            return Left <= point.X && point.X < Right && Top <= point.Y && point.Y < Bottom;
        }
    }

    public record struct Color(byte R, byte G, byte B, byte A)
    {
        public Color(Color rgb, float alpha) : this(rgb.R, rgb.G, rgb.B, (byte)Math.Round(MathHelper.Clamp(alpha, 0, 1) * 255)) { }

        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color Green { get { return new Color(0, 128, 0, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0, 255); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237, 255); } }

        public static Color Lerp(Color a, Color b, float amount)
        {
            return new Color(Lerp(a.R, b.R, amount), Lerp(a.G, b.G, amount), Lerp(a.B, b.B, amount), Lerp(a.A, b.A, amount));
        }

        static byte Lerp(byte a, byte b, float amount)
        {
            return (byte)Math.Round(a + (b - a) * MathHelper.Clamp(amount, 0, 1));
        }
    }

    public static class MathHelper
    {
        public const float PiOver4 = (float)(Math.PI / 4);

        public static float ToRadians(float degrees) { return (float)(degrees * Math.PI / 180); }
        public static float ToDegrees(float radians) { return (float)(radians * 180 / Math.PI); }
        public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
    }

    /// <summary>
    /// Row-vector matrix: a point transforms as the row (x, y, z, 1) times the matrix.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity { get { return new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 }; } }

        /// <summary>
        /// Right-handed view: the camera looks down its own -Z, with up mapped to +Y.
        /// </summary>
        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 z = Vector3.Normalize(cameraPosition - cameraTarget);
            Vector3 x = Vector3.Normalize(Vector3.Cross(cameraUpVector, z));
            Vector3 y = Vector3.Cross(z, x);
            return new Matrix
            {
                M11 = x.X, M12 = y.X, M13 = z.X,
                M21 = x.Y, M22 = y.Y, M23 = z.Y,
                M31 = x.Z, M32 = y.Z, M33 = z.Z,
                M41 = -Vector3.Dot(x, cameraPosition), M42 = -Vector3.Dot(y, cameraPosition), M43 = -Vector3.Dot(z, cameraPosition), M44 = 1
            };
        }

        /// <summary>
        /// Right-handed projection: view-space depth -near maps to 0 and -far to 1 after the divide by w.
        /// </summary>
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            // No argument is checked in this stub. A field of view outside (0, π), a near or far
            // distance of zero or less, or a near distance at or past the far one all go straight
            // into the arithmetic. XNA instead throws ArgumentOutOfRangeException for each of
            // these.
            float yScale = 1f / (float)Math.Tan(fieldOfView / 2);
            return new Matrix
            {
                M11 = yScale / aspectRatio,
                M22 = yScale,
                M33 = farPlaneDistance / (nearPlaneDistance - farPlaneDistance),
                M34 = -1,
                M43 = nearPlaneDistance * farPlaneDistance / (nearPlaneDistance - farPlaneDistance)
            };
        }
    }
}
