// A plain stand-in for the Unity engine, which is not rebuilt: vectors, colours and Mathf, on System.Numerics.
using System;

namespace UnityEngine {

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude {
            get { return N.Length(); }
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return From(a.N * d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return From(System.Numerics.Vector3.Lerp(a.N, b.N, Mathf.Clamp(t, 0f, 1f)));
        }

        /// <summary>
        /// Turns the direction by the angle between a and b while the length moves linearly.
        /// Parallel, opposite or zero vectors fall back to Lerp.
        /// </summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
            t = Mathf.Clamp(t, 0f, 1f);
            float la = a.magnitude, lb = b.magnitude;
            if (la == 0 || lb == 0) {
                return Lerp(a, b, t);
            }
            System.Numerics.Vector3 na = a.N / la, nb = b.N / lb;
            float angle = MathF.Acos(Mathf.Clamp(System.Numerics.Vector3.Dot(na, nb), -1f, 1f));
            if (MathF.Sin(angle) < 1e-5f) {
                return Lerp(a, b, t);
            }
            System.Numerics.Vector3 dir = (na * MathF.Sin((1 - t) * angle) + nb * MathF.Sin(t * angle)) / MathF.Sin(angle);
            return From(dir * Mathf.Lerp(la, lb, t));
        }

        internal System.Numerics.Vector3 N {
            get { return new System.Numerics.Vector3(x, y, z); }
        }

        internal static Vector3 From(System.Numerics.Vector3 v) {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        internal const float Deg2Rad = MathF.PI / 180f;
        internal const float Rad2Deg = 180f / MathF.PI;

        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Clamp(t, 0f, 1f);
        }

        /// <summary>
        /// Math.Clamp throws ArgumentException when min is greater than max, whereas Unity's
        /// Mathf.Clamp returns a value without throwing.
        /// </summary>
        public static float Clamp(float value, float min, float max) {
            return Math.Clamp(value, min, max);
        }
    }
}
