// Plain stand-in for Unity's Input (engine not present): nothing is pressed unless the host or a test feeds it.
// Feeding surface (not Unity API): PressKey, SetMouse, SetTouches and SetAxis record events for the next frame;
// EngineLoop.BeforeFrame makes them the current frame's state (key/button downs and ups, touches and axes last one
// frame, the mouse position stays); the first touch also drives the mouse and button 0, as on a device.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        R = 114,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F12 = 293
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        class Frame
        {
            public HashSet<KeyCode> keys = new HashSet<KeyCode>();
            public bool[] downs = new bool[3], ups = new bool[3];
            public Touch[] touches = new Touch[0];
            public Dictionary<string, float> axes = new Dictionary<string, float>();
        }

        static Frame next = new Frame(), cur = new Frame();
        static bool[] held = new bool[3];

        static Input()
        {
            EngineLoop.BeforeFrame += () =>
            {
                cur = next;
                next = new Frame();
                // As Unity's simulateMouseWithTouches (on by default): the first touch moves the mouse and holds button 0
                // until it ends.
                if (cur.touches.Length > 0)
                {
                    Touch t = cur.touches[0];
                    bool down = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
                    mousePosition = t.position;
                    if (down != held[0])
                    {
                        held[0] = down;
                        (down ? cur.downs : cur.ups)[0] = true;
                    }
                }
            };
            EngineLoop.OnReset += () =>
            {
                cur = new Frame();
                next = new Frame();
                held = new bool[3];
                mousePosition = Vector3.zero;
            };
        }

        public static void PressKey(KeyCode key)
        {
            next.keys.Add(key);
        }

        public static void SetMouse(Vector3 position, bool down, int button = 0)
        {
            mousePosition = position;
            if (down != held[button])
            {
                held[button] = down;
                (down ? next.downs : next.ups)[button] = true;
            }
        }

        public static void SetTouches(params Touch[] touches)
        {
            next.touches = touches;
        }

        public static void SetAxis(string axisName, float value)
        {
            next.axes[axisName] = value;
        }

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount
        {
            get { return cur.touches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])cur.touches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return cur.touches[index];
        }

        public static float GetAxis(string axisName)
        {
            float v;
            return cur.axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return cur.keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return cur.downs[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return cur.ups[button];
        }
    }
}
