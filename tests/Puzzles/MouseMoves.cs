// Pointer moves for the puzzles played with the mouse: screen points of world points through the
// main camera, drags a frame per point, and arcs round the world origin.
using System;
using UnityEngine;

namespace Game.Tests.Puzzles
{
    internal static class MouseMoves
    {
        public static Vector3 At(Vector3 world)
        {
            return Camera.main.WorldToScreenPoint(world);
        }

        // Presses at the first screen point, moves through the others a frame each, releases.
        public static void Drag(params Vector3[] screenPoints)
        {
            Player.PointerDown(screenPoints[0]);
            Player.Frame();
            for (int i = 1; i < screenPoints.Length; i++)
            {
                Player.PointerMove(screenPoints[i]);
                Player.Frame();
            }
            Player.PointerUp();
            Player.Frame();
        }

        // Screen points along a circle of the z = 0 plane round the origin, from one angle to
        // another (degrees, counter-clockwise on screen) in steps of at most `step`.
        public static Vector3[] Arc(float radius, float from, float to, float step)
        {
            int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(to - from) / step - 1e-3));
            var points = new Vector3[n + 1];
            for (int i = 0; i <= n; i++)
            {
                double a = (from + (to - from) * i / n) * Math.PI / 180.0;
                points[i] = At(new Vector3(radius * (float)Math.Cos(a), radius * (float)Math.Sin(a), 0f));
            }
            return points;
        }
    }
}
