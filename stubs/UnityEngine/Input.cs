// Stand-in for the Unity engine's input: keys, mouse and touches, fed frame by frame by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Return, Escape, Space,
        A, D, E, M, Q, R, T, W,
        UpArrow, RightArrow, LeftArrow, F1, F2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        // Set by the host before each frame.
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();
        public static bool mousePressed, mouseReleased;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysPressed.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysReleased.Contains(key); }
        /// <summary>
        /// Only button 0 is ever reported. Unlike Unity, where 1 and 2 are the right and middle
        /// buttons, any other button reads false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mousePressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseReleased; }
    }
}
