// Stand-in for prime31 UIToolkit's UIContinuousButton: a button meant to be held down.
public class UIContinuousButton : UIButton
{
    internal UIContinuousButton(UISpriteManager manager, string filename, int xPos, int yPos)
        : base(manager, filename, xPos, yPos)
    {
    }

    public static new UIContinuousButton create(UIToolkit manager, string filename,
        string highlightedFilename, int xPos, int yPos)
    {
        return new UIContinuousButton(manager, filename, xPos, yPos);
    }
}
