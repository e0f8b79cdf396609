// Plain stand-in for the engine's input. Not the engine: key state is set by the driver
// (UnityEngine.StandIn.Engine) and read by the game once per frame. The mouse is where the driver
// puts it (its button is the key Mouse0); no touches come.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        LeftCommand = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly List<KeyCode> releaseAfterStep = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Button n reads the key Mouse0 + n. Only the down edge is offered here: unlike the
        /// engine, there is no GetMouseButton, GetMouseButtonUp or GetKey for a button or key that
        /// is held.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

        // Driver side (through UnityEngine.StandIn.Engine).
        internal static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); releaseAfterStep.Remove(k); }
        internal static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); releaseAfterStep.Remove(k); }
        internal static void Tap(KeyCode k) { Press(k); if (!releaseAfterStep.Contains(k)) releaseAfterStep.Add(k); }

        // After each frame: edges are cleared, tapped keys go up (seen on the next frame).
        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in releaseAfterStep.ToArray()) Release(k);
            releaseAfterStep.Clear();
        }
        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); releaseAfterStep.Clear();
            mousePosition = new Vector3(0f, 0f, 0f);
        }
    }
}
