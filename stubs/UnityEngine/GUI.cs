// Stand-ins for the immediate-mode GUI: a button answers true in the OnGUI of the frame in which
// the pointer, pressed inside it, is released inside it (GUI rects have their origin top-left).
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            Input.Finger f = Input.Mouse;
            return f != null && f.phase == TouchPhase.Ended && Inside(position, f.pressPosition) && Inside(position, f.position);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Button(position, string.Empty);
        }

        private static bool Inside(Rect r, Vector2 screen)
        {
            float x = screen.x, y = Screen.height - screen.y;
            return x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height;
        }

        public static void Label(Rect position, string text, GUIStyle style) { }
        public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
        public static string TextField(Rect position, string text) { return text; }
    }

    public sealed class GUIStyle
    {
        public TextAnchor alignment { get; set; }

        public static implicit operator GUIStyle(string str)
        {
            return new GUIStyle();
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    // Nothing is drawn here.
    public static class GL
    {
        public const int QUADS = 7;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void LoadOrtho() { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void Vertex3(float x, float y, float z) { }
    }
}
