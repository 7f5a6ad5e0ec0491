// Stand-in for UnityEngine.Input: the pointer (finger 0 is the mouse), touches, tilt, device, keys,
// all fed by Player between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal sealed class Finger
        {
            public int id;
            public Vector2 position;
            public Vector2 pressPosition;
            public Vector2 lastPosition;
            public bool down;
            public bool pressPending;
            public bool releasePending;
            public TouchPhase phase;
        }

        private static readonly List<Finger> fingers = new List<Finger>();
        private static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static Vector3 _mousePosition;

        public static Vector3 mousePosition { get { return _mousePosition; } }
        /// <summary>
        /// Tilt and orientation keep these fixed values unless Player sets them, while Unity reads
        /// them from the device.
        /// </summary>
        public static Vector3 acceleration { get; internal set; } = new Vector3(0f, 0f, -1f);
        public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.LandscapeLeft;

        /// <summary>
        /// Only button 0 is tracked here, so other buttons always give false, unlike Unity, which
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            Finger f = Get(0);
            return button == 0 && f != null && f.down && f.phase != TouchPhase.Ended;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static int touchCount { get { return touches.Length; } }

        /// <summary>
        /// The mouse, as finger 0, shows up in touches in this stub, while in Unity a mouse press
        /// adds no touch.
        /// </summary>
        public static Touch[] touches
        {
            get
            {
                var list = new List<Touch>();
                foreach (Finger f in fingers)
                    if (f.down)
                        list.Add(new Touch(f.id, f.position, f.position - f.lastPosition, f.phase));
                return list.ToArray();
            }
        }

        // The finger 0 state for the pointer dispatch and GUI buttons.
        internal static Finger Mouse { get { return Get(0); } }

        private static Finger Get(int id)
        {
            return fingers.Find(f => f.id == id);
        }

        internal static void Press(int id, Vector2 p)
        {
            Finger f = Get(id);
            if (f == null)
            {
                f = new Finger { id = id };
                fingers.Add(f);
            }
            f.position = f.lastPosition = f.pressPosition = p;
            f.pressPending = true;
            f.releasePending = false;
            if (id == 0)
                _mousePosition = p;
        }

        internal static void Move(int id, Vector2 p)
        {
            Finger f = Get(id);
            if (f != null)
                f.position = p;
            if (id == 0)
                _mousePosition = p;
        }

        internal static void Release(int id)
        {
            Finger f = Get(id);
            if (f != null)
                f.releasePending = true;
        }

        internal static void PressKey(KeyCode key) { pendingKeys.Add(key); }

        internal static void BeginFrame()
        {
            foreach (Finger f in fingers)
            {
                if (f.pressPending)
                {
                    f.down = true;
                    f.pressPending = false;
                    f.phase = TouchPhase.Began;
                }
                else if (f.down && f.releasePending)
                {
                    f.phase = TouchPhase.Ended;
                }
                else if (f.down)
                {
                    f.phase = (f.position - f.lastPosition).magnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
                }
            }
            keysDown.Clear();
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void EndFrame()
        {
            foreach (Finger f in fingers)
                f.lastPosition = f.position;
            fingers.RemoveAll(f => f.down && f.phase == TouchPhase.Ended);
        }

        internal static void Reset()
        {
            fingers.Clear();
            pendingKeys.Clear();
            keysDown.Clear();
            _mousePosition = Vector3.zero;
            acceleration = new Vector3(0f, 0f, -1f);
            deviceOrientation = DeviceOrientation.LandscapeLeft;
        }
    }

    public struct Touch
    {
        internal Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.deltaPosition = deltaPosition;
            this.phase = phase;
        }

        internal int fingerId { get; }
        internal Vector2 deltaPosition { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public enum KeyCode { None = 0, Escape = 27 }
}
