// Stand-in for TextMeshPro's TextAlignmentOptions: how the text lines sit in their box.
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Left,
        Center
    }
}
