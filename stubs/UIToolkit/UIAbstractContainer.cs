// Stand-in for prime31 UIToolkit's UIAbstractContainer: an element that lays out child elements.
public class UIAbstractContainer : UIObject
{
    internal UIAbstractContainer(UISpriteManager manager) : base(manager)
    {
    }
}
