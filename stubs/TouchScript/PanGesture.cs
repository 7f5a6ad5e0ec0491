// Stand-in for TouchScript's PanGesture: one or two fingers dragged across the object.
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    // Began at the first move, Changed on each later move, Ended when the fingers lift.
    public class PanGesture : Transform2DGestureBase
    {
        // The centre's move since last frame on the gesture's plane.
        public Vector3 WorldDeltaPosition { get; private set; }

        internal override void Track(Dictionary<int, Vector2> previous, Dictionary<int, Vector2> current)
        {
            if (current.Count == 0)
            {
                End();
                return;
            }
            if (current.Count > 2 || !SameFingers(previous, current))
            {
                return;
            }
            Vector2 before = Centroid(previous);
            Vector2 now = Centroid(current);
            if ((now - before).magnitude <= 0f)
            {
                return;
            }
            SetCenters(before, now);
            WorldDeltaPosition = WorldTransformCenter - PreviousWorldTransformCenter;
            Move();
        }
    }
}
