// Stand-in for the Unity engine: Input, fed by the player's commands frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, I = 105, J = 106, K = 107, L = 108, O = 111, U = 117, LeftShift = 304 }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        internal static readonly bool[] _held = new bool[3], _down = new bool[3], _up = new bool[3];
        internal static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        internal static Vector3 _mouse = new Vector3(Screen.width / 2f, Screen.height / 2f);
        internal static float _mx, _my, _wheel;
        internal static Touch[] _touches = new Touch[0];

        public static Vector3 mousePosition => _mouse;
        /// <summary>
        /// Always true in this stub, while Unity's value depends on whether the device supports
        /// touch.
        /// </summary>
        public static bool touchSupported => true;
        public static int touchCount => _touches.Length;
        public static Touch GetTouch(int index) => _touches[index];
        public static bool GetMouseButton(int button) => _held[button];
        public static bool GetMouseButtonDown(int button) => _down[button];
        public static bool GetMouseButtonUp(int button) => _up[button];
        public static bool GetKey(KeyCode key) => _keys.Contains(key);

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return _mx;
                case "Mouse Y": return _my;
                case "Mouse ScrollWheel": return _wheel;
                default: throw new ArgumentException($"Input Axis {axisName} is not setup.");
            }
        }

        internal static void Press(int button, bool down)
        {
            _held[button] = down;
            (down ? _down : _up)[button] = true;
        }

        internal static void Move(float dx, float dy)
        {
            _mouse += new Vector3(dx, dy);
            _mx = dx * 0.1f;
            _my = dy * 0.1f;
        }

        internal static void EndFrame()
        {
            Array.Clear(_down, 0, 3);
            Array.Clear(_up, 0, 3);
            _mx = _my = _wheel = 0;
        }
    }
}
