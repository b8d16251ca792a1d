// Stand-in for the Unity engine: input. There is no touch screen, mouse or motion sensor: nothing is touched or
// moved. A key is down for one frame when the player is told to press it (EngineLoop.PressKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Return, Escape, Space, UpArrow, SysReq, A, E, H, I, J, K, L, Q, S, W, X, Z }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public enum DeviceOrientation { Unknown }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 gravity { get { return Vector3.zero; } }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        internal static void Press(KeyCode key) { pressed.Add(key); }

        /// <summary>At the start of a frame: the keys pressed since the last frame go down, those down go up.</summary>
        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetKey(KeyCode key) { return down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static bool GetMouseButton(int button) { return false; }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static float GetAxis(string axisName) { return 0f; }

        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { return default(Touch); }

        public static bool multiTouchEnabled { get; set; } = true;

        public static Gyroscope gyro { get; } = new Gyroscope();

        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }
    }
}
