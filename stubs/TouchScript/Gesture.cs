// Stand-in for TouchScript's Gesture: follows the fingers that began on its object.
using System;
using System.Collections.Generic;
using TouchScript.Events;
using UnityEngine;

namespace TouchScript.Gestures
{
    // A finger counts when it goes down on the object's collider (anywhere, for a gesture on a
    // camera); StateChanged reports Began, Changed and Ended.
    public class Gesture : MonoBehaviour
    {
        public enum GestureState
        {
            Possible,
            Began,
            Changed,
            Ended,
            Cancelled,
            Failed,
            Recognized
        }

        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        internal GestureState state = GestureState.Possible;

        // Fingers owned by this gesture: id -> screen position (bottom-left origin).
        private Dictionary<int, Vector2> _fingers = new Dictionary<int, Vector2>();
        // Every finger id that was down last frame, to notice new ones.
        private HashSet<int> _seen = new HashSet<int>();

        private void Update()
        {
            Touch[] touches = Input.touches;
            Dictionary<int, Vector2> previous = _fingers;
            Dictionary<int, Vector2> current = new Dictionary<int, Vector2>();
            HashSet<int> seen = new HashSet<int>();
            foreach (Touch touch in touches)
            {
                seen.Add(touch.fingerId);
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    continue;
                }
                bool isNew = touch.phase == TouchPhase.Began || !_seen.Contains(touch.fingerId);
                bool owned = previous.ContainsKey(touch.fingerId);
                if (owned || (isNew && GestureHitTest.Hits(this, touch.position)))
                {
                    current[touch.fingerId] = touch.position;
                }
            }
            _seen = seen;
            _fingers = current;
            Track(previous, current);
        }

        // Reacts to the owned fingers' move from last frame's positions to this frame's.
        internal virtual void Track(Dictionary<int, Vector2> previous, Dictionary<int, Vector2> current)
        {
        }

        // True when the same fingers are down now as last frame.
        internal static bool SameFingers(Dictionary<int, Vector2> previous, Dictionary<int, Vector2> current)
        {
            if (previous.Count != current.Count)
            {
                return false;
            }
            foreach (int id in current.Keys)
            {
                if (!previous.ContainsKey(id))
                {
                    return false;
                }
            }
            return true;
        }

        // Began on the first change, Changed on later ones.
        internal void Move()
        {
            SetState(state == GestureState.Began || state == GestureState.Changed ? GestureState.Changed : GestureState.Began);
        }

        // Ended if the gesture had begun; either way it is ready to start again.
        internal void End()
        {
            if (state == GestureState.Began || state == GestureState.Changed)
            {
                SetState(GestureState.Ended);
            }
            state = GestureState.Possible;
        }

        private void SetState(GestureState next)
        {
            state = next;
            EventHandler<GestureStateChangeEventArgs> handler = StateChanged;
            if (handler != null)
            {
                handler(this, new GestureStateChangeEventArgs(next));
            }
        }
    }
}
