// Stand-in for Unity's input: the host fills acceleration, gyro, touches, keys and the mouse; the
// scripts read them through Input (and iPhoneInput, its Unity 3 name).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition { get; set; }
        public static bool anyKey => held.Count > 0;

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            acceleration = Vector3.zero;
            gyro = new Gyroscope();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }

        /// <summary>Host side: a key (by name, as "w" or "escape") or a mouse button ("mouse 0") goes down.</summary>
        public static void Press(string key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release(string key)
        {
            held.Remove(key);
            up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        /// <summary>
        /// An unknown key name only gives false in this stub, unlike Unity, which throws an
        /// ArgumentException for a name it does not know.
        /// </summary>
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLowerInvariant());
        public static bool GetKeyUp(string name) => up.Contains(name);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString().ToLowerInvariant());
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
        public static bool GetMouseButtonUp(int button) => up.Contains("mouse " + button);
    }

    [Obsolete("Use Input")]
    public static class iPhoneInput
    {
        public static Vector3 acceleration => Input.acceleration;
    }
}
