// Stand-in for prime31 UIToolkit's UITouchableSprite: a sprite its manager sends the pointer to.
using UnityEngine;

public class UITouchableSprite : UISprite
{
    private bool _disabled;

    internal UITouchableSprite(UISpriteManager manager, string frameName, int xPos, int yPos)
        : base(manager, frameName, xPos, yPos)
    {
        manager.touchables.Add(this);
    }

    // A disabled sprite takes no touches.
    public bool disabled
    {
        get { return _disabled; }
        set
        {
            _disabled = value;
            if (value)
            {
                highlighted = false;
            }
        }
    }

    // Shown pressed: set while a touch that began on the sprite stays inside it.
    public bool highlighted { get; set; }

    // Grows the area that counts as inside the sprite for touches.
    public UIEdgeOffsets highlightedTouchOffsets { get; set; }

    internal bool touchable
    {
        get { return !hidden && !disabled; }
    }

    internal bool HitTest(Vector2 point)
    {
        return screenBox.Contains(point, highlightedTouchOffsets);
    }

    internal virtual void OnTouchBegan()
    {
        highlighted = true;
    }

    internal virtual void OnTouchMoved(bool inside)
    {
        highlighted = inside;
    }

    internal virtual void OnTouchEnded(bool inside)
    {
        highlighted = false;
    }
}
