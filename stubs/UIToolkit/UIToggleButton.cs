// Stand-in for prime31 UIToolkit's UIToggleButton: flips `selected` on each release inside.
public class UIToggleButton : UITouchableSprite
{
    public delegate void UIToggleButtonChanged(UIToggleButton sender, bool selected);

    internal UIToggleButton(UISpriteManager manager, string filename, int xPos, int yPos)
        : base(manager, filename, xPos, yPos)
    {
    }

    // Raised with the new state when a touch flips the button (not when code sets selected).
    public event UIToggleButtonChanged onToggle;

    public bool selected { get; set; }

    public static UIToggleButton create(UIToolkit manager, string filename, string selectedFilename,
        string highlightedFilename, int xPos, int yPos)
    {
        return new UIToggleButton(manager, filename, xPos, yPos);
    }

    internal override void OnTouchEnded(bool inside)
    {
        base.OnTouchEnded(inside);
        if (!inside)
        {
            return;
        }
        selected = !selected;
        UIToggleButtonChanged handler = onToggle;
        if (handler != null)
        {
            handler(this, selected);
        }
    }
}
