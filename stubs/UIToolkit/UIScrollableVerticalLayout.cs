// Stand-in for prime31 UIToolkit's UIScrollableVerticalLayout: a container scrolled up and down.
public class UIScrollableVerticalLayout : UIAbstractTouchableContainer
{
    internal UIScrollableVerticalLayout(UISpriteManager manager) : base(manager)
    {
    }
}
