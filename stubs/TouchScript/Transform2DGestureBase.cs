// Stand-in for TouchScript's Transform2DGestureBase: the fingers' centre on the gesture's plane.
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class Transform2DGestureBase : Gesture
    {
        // A gesture on a camera projects onto a plane this far in front of that camera.
        private const float CameraPlaneDistance = 10f;

        public Vector3 WorldTransformCenter { get; private set; }

        public Vector3 PreviousWorldTransformCenter { get; private set; }

        // Sets both centres from the fingers' screen centroid last frame and now.
        internal void SetCenters(Vector2 previousScreen, Vector2 currentScreen)
        {
            PreviousWorldTransformCenter = ToWorld(previousScreen);
            WorldTransformCenter = ToWorld(currentScreen);
        }

        // For the two-finger gestures: ends the gesture when fewer than two fingers are down, and
        // answers whether the same two fingers were down last frame and now.
        internal bool SameTwoFingers(Dictionary<int, Vector2> previous, Dictionary<int, Vector2> current)
        {
            if (current.Count < 2)
            {
                End();
                return false;
            }
            return current.Count == 2 && SameFingers(previous, current);
        }

        internal static Vector2 Centroid(Dictionary<int, Vector2> fingers)
        {
            Vector2 sum = Vector2.zero;
            foreach (Vector2 p in fingers.Values)
            {
                sum = sum + p;
            }
            return fingers.Count == 0 ? sum : sum * (1f / fingers.Count);
        }

        private Vector3 ToWorld(Vector2 screenPoint)
        {
            Camera cam = GetComponent<Camera>();
            bool onCamera = cam != null;
            if (!onCamera)
            {
                cam = Camera.main;
            }
            if (cam == null)
            {
                return new Vector3(screenPoint.x, screenPoint.y, 0f);
            }
            Vector3 normal = cam.transform.TransformDirection(0f, 0f, 1f);
            Vector3 point = onCamera ? cam.transform.position + normal * CameraPlaneDistance : transform.position;
            Ray ray = cam.ScreenPointToRay(screenPoint);
            float along = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(along) < 1e-6f)
            {
                return ray.origin;
            }
            float enter = Vector3.Dot(point - ray.origin, normal) / along;
            return ray.origin + ray.direction * enter;
        }
    }
}
