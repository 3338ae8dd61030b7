// Stand-in for the Unity engine, not Unity: the value types, Random, Time, Screen, WaitForSeconds
// and the inspector attributes that the game's scripts use.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
    }

    public struct Quaternion
    {
        /// <summary>
        /// This Quaternion holds no components, so identity equals every other value, unlike
        /// Unity's, which has x, y, z and w, with identity (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive is never returned, unlike Unity, whose float
        /// Range can return either bound; Range(-1, 1) gives -1 up to but not including 1.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do { v = new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1)); } while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
                return v;
            }
        }

        /// <summary>
        /// A random hue, saturation and value, each from 0 to 1, turned into an opaque colour.
        /// </summary>
        public static Color ColorHSV()
        {
            float h = Range(0, 1) * 6, s = Range(0, 1), v = Range(0, 1);
            float f = h - (int)h, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            switch ((int)h % 6)
            {
                case 0: return new Color(v, t, p, 1);
                case 1: return new Color(q, v, p, 1);
                case 2: return new Color(p, v, t, 1);
                case 3: return new Color(p, q, v, 1);
                case 4: return new Color(t, p, v, 1);
                default: return new Color(v, p, q, 1);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.frameTime;
    }

    /// <summary>
    /// 1920x1080 unless the start is given -screen-width and -screen-height.
    /// </summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TextAreaAttribute : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
