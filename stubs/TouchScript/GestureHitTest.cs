// Stand-in plumbing for TouchScript: whether a finger that went down belongs to a gesture.
using UnityEngine;

namespace TouchScript.Gestures
{
    internal static class GestureHitTest
    {
        // Anywhere for a gesture on a camera's object; otherwise the nearest collider under the
        // point (through Camera.main) must be the gesture's object or one of its children.
        internal static bool Hits(Gesture gesture, Vector2 screenPoint)
        {
            if (gesture.GetComponent<Camera>() != null)
            {
                return true;
            }
            Camera cam = Camera.main;
            if (cam == null)
            {
                return false;
            }
            RaycastHit hit;
            if (!Physics.Raycast(cam.ScreenPointToRay(screenPoint), out hit))
            {
                return false;
            }
            for (Transform t = hit.transform; t != null; t = t.parent)
            {
                if (t == gesture.transform)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
