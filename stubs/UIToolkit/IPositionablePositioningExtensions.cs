// Stand-in for prime31 UIToolkit's positioning extensions: place an element by screen fractions.
using UnityEngine;

public static class IPositionablePositioningExtensions
{
    public static void positionCenter(this IPositionable sprite)
    {
        UIObject o = (UIObject)sprite;
        Vector2 box = ContainerSize(o);
        Place(o, (box.x - Width(o)) * 0.5f, (box.y - Height(o)) * 0.5f);
    }

    public static void positionFromTopLeft(this IPositionable sprite, float percentFromTop, float percentFromLeft)
    {
        UIObject o = (UIObject)sprite;
        Vector2 box = ContainerSize(o);
        Place(o, box.x * percentFromLeft, box.y * percentFromTop);
    }

    public static void positionFromTopRight(this IPositionable sprite, float percentFromTop, float percentFromRight)
    {
        UIObject o = (UIObject)sprite;
        Vector2 box = ContainerSize(o);
        Place(o, box.x * (1f - percentFromRight) - Width(o), box.y * percentFromTop);
    }

    public static void positionFromBottomLeft(this IPositionable sprite, float percentFromBottom, float percentFromLeft)
    {
        UIObject o = (UIObject)sprite;
        Vector2 box = ContainerSize(o);
        Place(o, box.x * percentFromLeft, box.y * (1f - percentFromBottom) - Height(o));
    }

    public static void positionFromBottomRight(this IPositionable sprite, float percentFromBottom, float percentFromRight)
    {
        UIObject o = (UIObject)sprite;
        Vector2 box = ContainerSize(o);
        Place(o, box.x * (1f - percentFromRight) - Width(o), box.y * (1f - percentFromBottom) - Height(o));
    }

    private static float Width(UIObject o)
    {
        return o.pixelWidth * o.localScale.x;
    }

    private static float Height(UIObject o)
    {
        return o.pixelHeight * o.localScale.y;
    }

    private static Vector2 ContainerSize(UIObject o)
    {
        UIObject parent = o.parentUIObject;
        if (parent == null)
        {
            return new Vector2(Screen.width, Screen.height);
        }
        return new Vector2(parent.pixelWidth, parent.pixelHeight);
    }

    // Puts the element's top-left corner at (left, top) pixels (y down) from the container's
    // top-left corner.
    private static void Place(UIObject o, float left, float top)
    {
        Vector2 origin = Vector2.zero;
        UIObject parent = o.parentUIObject;
        if (parent != null)
        {
            Vector2 parentOffset = parent.anchorOffset;
            origin = new Vector2(-parentOffset.x, -parentOffset.y);
        }
        Vector2 offset = o.anchorOffset;
        float x = origin.x + left + offset.x * o.localScale.x;
        float y = origin.y + top + offset.y * o.localScale.y;
        o.localPosition = new Vector3(x, -y, o.localPosition.z);
    }
}
