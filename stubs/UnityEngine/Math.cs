// Part of the engine stand-in: the math values (Vector2, Vector3, Quaternion, Color) and Random.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
        }
    }

    [Serializable]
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

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        /// <summary>
        /// Equal when closer than 1e-5, as the engine compares.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && x == v.x && y == v.y && z == v.z;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        /// <summary>
        /// Moves current towards target by at most maxDistanceDelta, never past it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float dist = d.magnitude;
            if (dist <= maxDistanceDelta || dist == 0f) return target;
            return current + d / dist * maxDistanceDelta;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    /// <summary>
    /// A rotation kept as its euler angles (degrees); the stand-in has no rotated spaces.
    /// </summary>
    [Serializable]
    public struct Quaternion
    {
        Vector3 euler;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { euler = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }

        /// <summary>
        /// The angles, each in [0, 360) as the engine gives them.
        /// </summary>
        public Vector3 eulerAngles
        {
            // This stub gives back exactly the wrapped input, so Euler(100, 0, 0) reads back as
            // (100, 0, 0), while Unity gives its own equivalent triple, here about (80, 180, 180).
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float a)
        {
            a %= 360f;
            return a < 0f ? a + 360f : a;
        }

        public override string ToString()
        {
            // Prints the euler angles, while Unity's Quaternion.ToString prints the x, y, z and w
            // components.
            return euler.ToString();
        }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public static Color black
        {
            get { return new Color(0f, 0f, 0f, 1f); }
        }

        public static Color red
        {
            get { return new Color(1f, 0f, 0f, 1f); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
        }

        /// <summary>
        /// Compares each channel exactly, while Unity's Color equality allows a small tolerance, so
        /// colors that differ only by rounding error can be equal there and unequal here.
        /// </summary>
        public static bool operator ==(Color x, Color y)
        {
            return x.Equals(y);
        }

        public static bool operator !=(Color x, Color y)
        {
            return !x.Equals(y);
        }

        public override bool Equals(object other)
        {
            return other is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>
        /// An int in [min, max): the upper bound is excluded; min when max &lt;= min.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        /// <summary>
        /// A float in [min, max], both bounds included.
        /// </summary>
        public static float Range(float min, float max)
        {
            float t = rng.Next(0, 0x1000001) / (float)0x1000000;
            return min + (max - min) * t;
        }
    }
}
