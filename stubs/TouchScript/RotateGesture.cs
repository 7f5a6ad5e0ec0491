// Stand-in for TouchScript's RotateGesture: two fingers turning about each other.
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class RotateGesture : Transform2DGestureBase
    {
        // Degrees the line between the two fingers turned since last frame, counter-clockwise
        // on screen positive.
        public float LocalDeltaRotation { get; private set; }

        internal override void Track(Dictionary<int, Vector2> previous, Dictionary<int, Vector2> current)
        {
            if (!SameTwoFingers(previous, current))
            {
                return;
            }
            float delta = Mathf.DeltaAngle(TwoFingers.Angle(previous), TwoFingers.Angle(current));
            if (delta == 0f)
            {
                return;
            }
            SetCenters(Centroid(previous), Centroid(current));
            LocalDeltaRotation = delta;
            Move();
        }
    }
}
