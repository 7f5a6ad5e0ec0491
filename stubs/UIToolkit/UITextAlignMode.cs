// Stand-in for prime31 UIToolkit's UITextAlignMode: where a text's position sits across it.
public enum UITextAlignMode
{
    Left,
    Center
}
