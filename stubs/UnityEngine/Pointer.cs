// Part of the engine stand-in: sends OnMouseDown/Drag/Up/UpAsButton/Enter/Over/Exit to the object
// whose collider the pointer (finger 0) hits through the cameras that see it.
namespace UnityEngine
{
    internal static class Pointer
    {
        private static GameObject pressed;
        private static GameObject hovered;

        internal static void Reset()
        {
            pressed = null;
            hovered = null;
        }

        internal static GameObject HitObject(Vector3 screenPoint)
        {
            foreach (Camera cam in Camera.All())
            {
                if (!cam.enabled || !cam.pixelRect.Contains(screenPoint))
                    continue;
                Ray ray = cam.ScreenPointToRay(screenPoint);
                // Objects on the Ignore Raycast layer are still hit here unless the camera's
                // culling mask leaves them out, whereas Unity sends no mouse messages to that
                // layer.
                if (Physics.Raycast(ray, out RaycastHit hit, cam.farClipPlane - cam.nearClipPlane, cam.cullingMask))
                    return hit.collider.gameObject;
            }
            return null;
        }

        internal static void Dispatch()
        {
            Input.Finger f = Input.Mouse;
            GameObject over = HitObject(Input.mousePosition);
            if (hovered != over)
            {
                if (hovered != null)
                    Send(hovered, "OnMouseExit");
                if (over != null)
                    Send(over, "OnMouseEnter");
                hovered = over;
            }
            if (over != null)
                Send(over, "OnMouseOver");
            if (f == null)
                return;
            if (f.phase == TouchPhase.Began)
            {
                pressed = over;
                if (pressed != null)
                    Send(pressed, "OnMouseDown");
            }
            else if (f.phase == TouchPhase.Ended)
            {
                GameObject target = pressed;
                pressed = null;
                if (target != null)
                {
                    Send(target, "OnMouseUp");
                    if (target == over)
                        Send(target, "OnMouseUpAsButton");
                }
            }
            else if (pressed != null)
            {
                Send(pressed, "OnMouseDrag");
            }
        }

        // Mouse messages reach the enabled scripts on the object.
        private static void Send(GameObject go, string message)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                    Messages.Send(mb, message);
        }
    }
}
