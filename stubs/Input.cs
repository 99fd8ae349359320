// Stand-in for Unity's Input, KeyCode, Time and Debug. The host holds keys, axes, the mouse point
// (a world point here), button 0 and the wheel; GetKeyDown and GetMouseButtonDown hold on the first
// frame, GetKeyUp on the frame after release. Time.deltaTime is a fixed 0.02.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Space, Tab, RightShift, C, E, Q, X }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message?.ToString() ?? "Null"); }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool button, buttonDown;

        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int b) => b == 0 && button;
        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;

        /// <summary>Host: holds a key from the next frame on (GetKeyDown on that frame).</summary>
        public static void HoldKey(KeyCode key) { if (held.Add(key)) down.Add(key); }
        /// <summary>Host: lets a key go; GetKeyUp holds on the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { if (held.Remove(key)) up.Add(key); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetMouse(Vector2 point) { mousePosition = point; }
        /// <summary>Host: presses (GetMouseButtonDown on the next frame) or lets go of button 0.</summary>
        public static void SetButton(bool pressed) { buttonDown = pressed && !button; button = pressed; }
        /// <summary>Host: moves the wheel for the next frame.</summary>
        public static void Scroll(float y) { mouseScrollDelta = new Vector2(0, y); }

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            buttonDown = false;
            mouseScrollDelta = Vector2.zero;
        }

        internal static void Clear()
        {
            NextFrame();
            held.Clear();
            axes.Clear();
            button = false;
            mousePosition = Vector3.zero;
        }
    }
}
