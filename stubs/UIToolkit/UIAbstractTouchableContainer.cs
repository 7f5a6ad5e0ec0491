// Stand-in for prime31 UIToolkit's UIAbstractTouchableContainer: a container the player scrolls.
public class UIAbstractTouchableContainer : UIAbstractContainer
{
    internal UIAbstractTouchableContainer(UISpriteManager manager) : base(manager)
    {
    }

    public float containerScrollPosition { get; internal set; }

    public float containerContentHeight { get; internal set; }

    public float height { get; internal set; }
}
