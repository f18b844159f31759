// Stand-in for the Unity engine's values and clocks: Vector3, Quaternion (held as Euler angles),
// Color, Mathf, Time with a fixed 1/60 s frame, and Input fed by the host.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        /// <summary>
        /// Any axis other than 0 or 1 reads z here, where Unity's indexer throws for an index
        /// outside 0 to 2. The indexer also has no setter here.
        /// </summary>
        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        /// <summary>
        /// Every vector hashes to 0 here, unlike Unity, which hashes the components. Equal vectors
        /// still share a hash, but every key collides.
        /// </summary>
        public override int GetHashCode() => 0;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion LookRotation(Vector3 forward)
        {
            float flat = (float)Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
            return new Quaternion { eulerAngles = new Vector3(Degrees(Math.Atan2(-forward.y, flat)), Degrees(Math.Atan2(forward.x, forward.z)), 0) };
        }

        static float Degrees(double radians) => (float)((radians * 180 / Math.PI % 360 + 360) % 360);
        static float Turn(float a, float b) => Math.Abs(((a - b) % 360 + 540) % 360 - 180);

        /// <summary>
        /// Compares each stored Euler angle to within 0.001 degrees. Two triples that name one
        /// rotation, such as (180, 0, 180) and (0, 180, 0), therefore count as different here,
        /// while Unity compares the rotations themselves.
        /// </summary>
        public static bool operator ==(Quaternion a, Quaternion b) =>
            Turn(a.eulerAngles.x, b.eulerAngles.x) < 1e-3f && Turn(a.eulerAngles.y, b.eulerAngles.y) < 1e-3f && Turn(a.eulerAngles.z, b.eulerAngles.z) < 1e-3f;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
        public override bool Equals(object other) => other is Quaternion q && this == q;
        public override int GetHashCode() => 0;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color clear => new Color(0, 0, 0, 0);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => timeScale / 60f;
        public static float time { get; internal set; }
    }

    public enum KeyCode { A, D, E, F, Q, S, W, Escape, UpArrow, DownArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        static bool rightHeld, rightReleased;
        static float mouseX, mouseY;

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKey(KeyCode key) => pressed.Contains(key) || held.Contains(key);
        public static bool GetMouseButton(int button) => button == 1 && rightHeld;
        public static bool GetMouseButtonUp(int button) => button == 1 && rightReleased;
        /// <summary>
        /// Any axis name other than the two mouse axes gives 0 here, while Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;

        /// <summary>Host: the key goes down for the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>Host: the key stays down until held is false.</summary>
        public static void HoldKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        /// <summary>Host: the right button is held and the mouse moves this much in the next frame.</summary>
        public static void DragMouse(float x, float y)
        {
            rightHeld = true;
            mouseX = x;
            mouseY = y;
        }

        /// <summary>Host: the right button comes up in the next frame.</summary>
        public static void ReleaseMouse()
        {
            rightReleased = rightHeld;
            rightHeld = false;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            rightReleased = false;
            mouseX = mouseY = 0;
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            rightHeld = false;
        }
    }
}
