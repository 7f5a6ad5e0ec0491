// Stand-ins for the engine's text components: the text and its look are kept; nothing is drawn.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public int fontSize { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class GUIElement : Behaviour { }

    public sealed class GUIText : GUIElement
    {
        public string text { get; set; } = string.Empty;
    }

    public class Font : Object { }
}
