// Stand-in for the Unity engine, not Unity itself: keyboard and mouse input that the host feeds
// between frames (Press, Release, PressMouse, ReleaseMouse, MoveMouse), read by src/ as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Return, Escape, A, D, Q, S, W, LeftShift, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal const float ScreenWidth = 1920, ScreenHeight = 1080;
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3];
        static float mouseX, mouseY;
        static Vector3 pointer = new Vector3(ScreenWidth / 2, ScreenHeight / 2, 0);

        /// <summary>The host holds a key down; GetKeyDown sees it on the next frame.</summary>
        public static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        public static void PressMouse(int button)
        {
            buttonsDown[button] |= !buttons[button];
            buttons[button] = true;
        }

        public static void ReleaseMouse(int button) => buttons[button] = false;

        /// <summary>The host moves the mouse by dx, dy pixels before the next frame.</summary>
        public static void MoveMouse(float dx, float dy)
        {
            mouseX += dx;
            mouseY += dy;
            pointer += new Vector3(dx, dy, 0);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => held.Contains(Named(name));
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => buttonsDown[button];

        public static Vector3 mousePosition =>
            Cursor.lockState == CursorLockMode.Locked ? new Vector3(ScreenWidth / 2, ScreenHeight / 2, 0) : pointer;

        /// <summary>
        /// Keys give -1, 0 or 1 at once, with none of the smoothing Unity's GetAxis applies; the
        /// mouse axes give this frame's raw pixel movement, without Unity's sensitivity scaling.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Math.Clamp(Pair(KeyCode.D, KeyCode.A) + Pair(KeyCode.RightArrow, KeyCode.LeftArrow), -1, 1),
            "Vertical" => Math.Clamp(Pair(KeyCode.W, KeyCode.S) + Pair(KeyCode.UpArrow, KeyCode.DownArrow), -1, 1),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => throw new ArgumentException("Input Axis " + axisName + " is not setup."),
        };

        static float Pair(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);

        /// <summary>
        /// Names other than these two go through Enum.Parse, so Unity names such as "left shift" or
        /// "space" throw here.
        /// </summary>
        static KeyCode Named(string name) => name switch
        {
            "left" => KeyCode.LeftArrow,
            "right" => KeyCode.RightArrow,
            _ => Enum.Parse<KeyCode>(name, true),
        };

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            Array.Clear(buttonsDown);
            mouseX = mouseY = 0;
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            Array.Clear(buttons);
            pointer = new Vector3(ScreenWidth / 2, ScreenHeight / 2, 0);
        }
    }
}
