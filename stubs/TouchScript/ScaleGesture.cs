// Stand-in for TouchScript's ScaleGesture: two fingers pinched or spread.
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class ScaleGesture : Transform2DGestureBase
    {
        // The distance between the fingers now over the distance last frame.
        public float LocalDeltaScale { get; private set; }

        internal override void Track(Dictionary<int, Vector2> previous, Dictionary<int, Vector2> current)
        {
            if (!SameTwoFingers(previous, current))
            {
                return;
            }
            float before = TwoFingers.Distance(previous);
            float now = TwoFingers.Distance(current);
            if (before <= 0f || now == before)
            {
                return;
            }
            SetCenters(Centroid(previous), Centroid(current));
            LocalDeltaScale = now / before;
            Move();
        }
    }
}
