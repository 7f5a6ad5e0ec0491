// Stand-in for prime31 UIToolkit's UITextVerticalAlignMode: where a text's position sits down it.
public enum UITextVerticalAlignMode
{
    Top,
    Middle
}
