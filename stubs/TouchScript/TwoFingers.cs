// Stand-in plumbing for TouchScript: the line between a two-finger gesture's fingers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TouchScript.Gestures
{
    internal static class TwoFingers
    {
        // Angle in degrees of the line from the lower finger id to the higher one.
        internal static float Angle(Dictionary<int, Vector2> fingers)
        {
            Vector2 d = Line(fingers);
            return (float)(Math.Atan2(d.y, d.x) * 180.0 / Math.PI);
        }

        internal static float Distance(Dictionary<int, Vector2> fingers)
        {
            return Line(fingers).magnitude;
        }

        private static Vector2 Line(Dictionary<int, Vector2> fingers)
        {
            int[] ids = fingers.Keys.OrderBy(id => id).ToArray();
            return fingers[ids[1]] - fingers[ids[0]];
        }
    }
}
