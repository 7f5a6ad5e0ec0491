// Stand-in for TextMeshPro's TextContainerAnchors: where a text container is anchored.
namespace TMPro
{
    public enum TextContainerAnchors
    {
        Middle,
        Left
    }
}
