// A stand-in for the Unity engine: vectors, rays, randomness, keys and the mouse, as src/ calls them.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Unit(), Unit(), Unit()); while (v.magnitude > 1);
                return v;
            }
        }

        static float Unit() => (float)(random.NextDouble() * 2 - 1);

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// Only the five keys read here, numbered from zero; Unity's KeyCode has many more, with W at
    /// its character code.
    /// </summary>
    public enum KeyCode { W, A, S, D, Escape }

    public static class Input
    {
        // Host: the keys held and the mouse's screen point, set by the host.
        public static readonly HashSet<KeyCode> held = new();
        /// <summary>
        /// A writable field so the host can set it; Unity's Input.mousePosition is read-only.
        /// </summary>
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Application
    {
        // Host: set once the game asked to quit.
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
