// Stand-in for prime31 UIToolkit's UIToolkit component: the sprite manager for one texture atlas.
public class UIToolkit : UISpriteManager
{
}
