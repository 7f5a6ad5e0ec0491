// Stand-in for the game's camera aspect script: the callers ask for no wanted aspect ratio, so nothing
// is letter-boxed; the screen rect is the whole screen (Screen.width x Screen.height at 0,0) and the
// mouse position is Input.mousePosition less the rect's origin (or less a camera's pixelRect origin).
using UnityEngine;

public class AspectUtility : MonoBehaviour
{
    public static int screenWidth
    {
        get { return Screen.width; }
    }

    public static int screenHeight
    {
        get { return Screen.height; }
    }

    public static Rect screenRect
    {
        get { return new Rect(0f, 0f, Screen.width, Screen.height); }
    }

    public static Vector3 mousePosition
    {
        get
        {
            Rect rect = screenRect;
            return Input.mousePosition - new Vector3(rect.x, rect.y, 0f);
        }
    }

    public static Vector3 getMousePosition(Camera camera)
    {
        Rect rect = camera.pixelRect;
        return Input.mousePosition - new Vector3(rect.x, rect.y, 0f);
    }
}
