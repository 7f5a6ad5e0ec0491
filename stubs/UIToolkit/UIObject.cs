// Stand-in for prime31 UIToolkit's UIObject: a screen-space element with position, scale, parent.
using UnityEngine;

// localPosition: x pixels right, y negative pixels down, z depth; from the parent once it has one.
public class UIObject : IPositionable
{
    internal readonly UISpriteManager manager;
    internal Vector3 localScale = Vector3.one;
    internal Vector3 eulerAngles;
    private Vector3 _localPosition;
    private UIObject _parent;

    public object userData;

    internal UIObject(UISpriteManager manager)
    {
        this.manager = manager;
    }

    public Vector3 localPosition
    {
        get { return _localPosition; }
        set { _localPosition = value; }
    }

    // Once set, localPosition is measured from the parent's position, in its scale.
    public UIObject parentUIObject
    {
        get { return _parent; }
        set { _parent = value; }
    }

    // Unscaled size in pixels.
    internal virtual float pixelWidth
    {
        get { return 0f; }
    }

    internal virtual float pixelHeight
    {
        get { return 0f; }
    }

    // From the element's top-left corner to its position point, unscaled, y down.
    internal virtual Vector2 anchorOffset
    {
        get { return Vector2.zero; }
    }

    // The position point on screen (top-left origin, y down).
    internal Vector2 screenAnchor
    {
        get
        {
            Vector2 local = new Vector2(_localPosition.x, -_localPosition.y);
            if (_parent == null)
            {
                return local;
            }
            Vector2 scale = _parent.screenScale;
            return _parent.screenAnchor + new Vector2(local.x * scale.x, local.y * scale.y);
        }
    }

    internal Vector2 screenScale
    {
        get
        {
            Vector2 own = new Vector2(localScale.x, localScale.y);
            if (_parent == null)
            {
                return own;
            }
            Vector2 parent = _parent.screenScale;
            return new Vector2(own.x * parent.x, own.y * parent.y);
        }
    }

    // Where the element covers the screen (rotation is not taken into account).
    internal ScreenBox screenBox
    {
        get
        {
            Vector2 anchor = screenAnchor;
            Vector2 scale = screenScale;
            Vector2 offset = anchorOffset;
            return new ScreenBox(anchor.x - offset.x * scale.x, anchor.y - offset.y * scale.y,
                pixelWidth * scale.x, pixelHeight * scale.y);
        }
    }
}
