// Stand-in for the Unity engine: Input, fed once a frame by the start program (keys, mouse, touches, pad axes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), prev = new HashSet<KeyCode>();
        static Dictionary<string, float> axisValues = new Dictionary<string, float>();
        static readonly HashSet<string> axisNames = new HashSet<string>();
        static Touch[] touchList = new Touch[0];
        static Vector2[] prevTouches = new Vector2[0];

        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return touchList; } }
        public static int touchCount { get { return touchList.Length; } }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return held.Contains(k) && !prev.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return !held.Contains(k) && prev.Contains(k); }
        public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { foreach (KeyCode k in held) if (!prev.Contains(k)) return true; return false; } }

        // Axes the project defines; asking for any other one is an error, as in the engine.
        public static void DefineAxis(string name) { axisNames.Add(name); }
        public static float GetAxisRaw(string name)
        {
            if (!axisNames.Contains(name)) throw new ArgumentException("Input Axis " + name + " is not setup.");
            return axisValues.TryGetValue(name, out float v) ? v : 0f;
        }

        // Sets this frame's state: the keys held, a click point (mouse button 0), the touch points and the axes.
        public static void SetFrame(IEnumerable<KeyCode> keys, Vector2? click, IList<Vector2> touchPoints, IDictionary<string, float> axes)
        {
            prev = held;
            held = new HashSet<KeyCode>(keys);
            if (click.HasValue) { held.Add(KeyCode.Mouse0); mousePosition = click.Value; }
            Touch[] t = new Touch[touchPoints.Count];
            for (int i = 0; i < t.Length; i++)
                t[i] = new Touch { fingerId = i, position = touchPoints[i], phase = i < prevTouches.Length ? TouchPhase.Stationary : TouchPhase.Began };
            touchList = t;
            prevTouches = new List<Vector2>(touchPoints).ToArray();
            // On a phone a touch also acts as mouse button 0.
            if (t.Length > 0 && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
            {
                held.Add(KeyCode.Mouse0);
                mousePosition = t[0].position;
            }
            axisValues = new Dictionary<string, float>(axes);
        }
    }
}
