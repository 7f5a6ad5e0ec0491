// Stand-in plumbing for prime31 UIToolkit: a screen rectangle in pixels, top-left origin, y down.
using UnityEngine;

internal struct ScreenBox
{
    internal float left;
    internal float top;
    internal float width;
    internal float height;

    internal ScreenBox(float left, float top, float width, float height)
    {
        this.left = left;
        this.top = top;
        this.width = width;
        this.height = height;
    }

    // Whether the point lies inside the box grown by the offsets.
    internal bool Contains(Vector2 point, UIEdgeOffsets grow)
    {
        return point.x >= left - grow.left && point.x <= left + width + grow.right
            && point.y >= top - grow.top && point.y <= top + height + grow.bottom;
    }
}
