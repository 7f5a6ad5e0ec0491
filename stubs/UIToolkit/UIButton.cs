// Stand-in for prime31 UIToolkit's UIButton: a touchable sprite reporting releases inside it.
using System;

public class UIButton : UITouchableSprite
{
    internal UIButton(UISpriteManager manager, string filename, int xPos, int yPos)
        : base(manager, filename, xPos, yPos)
    {
    }

    // Raised when a touch that began on the button is released inside it.
    public event Action<UIButton> onTouchUpInside;

    // A button at (xPos, yPos) pixels from the screen's top-left (no art: the frames only name it).
    public static UIButton create(UIToolkit manager, string filename, string highlightedFilename,
        int xPos, int yPos)
    {
        return new UIButton(manager, filename, xPos, yPos);
    }

    internal override void OnTouchEnded(bool inside)
    {
        base.OnTouchEnded(inside);
        Action<UIButton> handler = onTouchUpInside;
        if (inside && handler != null)
        {
            handler(this);
        }
    }
}
