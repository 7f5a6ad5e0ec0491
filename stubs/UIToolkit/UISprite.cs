// Stand-in for prime31 UIToolkit's UISprite: an atlas frame on screen (64 x 64 unless set).
using UnityEngine;

public class UISprite : UIObject
{
    internal const float DefaultSize = 64f;

    internal readonly string frameName;
    private Color _color = Color.white;
    private bool _centered;

    internal UISprite(UISpriteManager manager, string frameName, int xPos, int yPos) : base(manager)
    {
        this.frameName = frameName;
        localPosition = new Vector3(xPos, -yPos, 0f);
        width = DefaultSize;
        height = DefaultSize;
    }

    // Scene data: the frame's size in pixels.
    public float width { get; set; }

    public float height { get; set; }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    // A hidden sprite is not drawn and takes no touches.
    public bool hidden { get; set; }

    // Moves the sprite's position point to its centre (for scaling and turning about it), leaving
    // the sprite where it is on screen.
    public virtual void centerize()
    {
        if (_centered)
        {
            return;
        }
        _centered = true;
        Vector3 p = localPosition;
        localPosition = new Vector3(p.x + width * 0.5f * localScale.x, p.y - height * 0.5f * localScale.y, p.z);
    }

    internal override float pixelWidth
    {
        get { return width; }
    }

    internal override float pixelHeight
    {
        get { return height; }
    }

    internal override Vector2 anchorOffset
    {
        get { return _centered ? new Vector2(width * 0.5f, height * 0.5f) : Vector2.zero; }
    }
}
