// Stand-in for prime31 UIToolkit's UIScrollableHorizontalLayout: a container scrolled sideways.
public class UIScrollableHorizontalLayout : UIAbstractTouchableContainer
{
    internal UIScrollableHorizontalLayout(UISpriteManager manager) : base(manager)
    {
    }
}
