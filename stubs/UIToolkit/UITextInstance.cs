// Stand-in for prime31 UIToolkit's UITextInstance: one piece of text on screen.
using UnityEngine;

// No font here: a character is taken as 16 x 32 pixels at scale 1.
public class UITextInstance : UIObject
{
    private const float GlyphWidth = 16f;
    private const float LineHeight = 32f;

    internal readonly float textScale;
    internal Color color;
    private string _text;

    internal UITextInstance(UISpriteManager manager, string text, float textScale, Color color) : base(manager)
    {
        _text = text ?? string.Empty;
        this.textScale = textScale;
        this.color = color;
    }

    public string text
    {
        get { return _text; }
        set { _text = value ?? string.Empty; }
    }

    public UITextAlignMode alignMode { get; set; }

    public UITextVerticalAlignMode verticalAlignMode { get; set; }

    internal override float pixelWidth
    {
        get
        {
            int longest = 0;
            foreach (string line in Lines())
            {
                longest = Mathf.Max(longest, line.Length);
            }
            return longest * GlyphWidth * textScale;
        }
    }

    internal override float pixelHeight
    {
        get { return Lines().Length * LineHeight * textScale; }
    }

    // Left/Top put the position at the top-left corner, Center/Middle at the middle.
    internal override Vector2 anchorOffset
    {
        get
        {
            float x = alignMode == UITextAlignMode.Center ? pixelWidth * 0.5f : 0f;
            float y = verticalAlignMode == UITextVerticalAlignMode.Middle ? pixelHeight * 0.5f : 0f;
            return new Vector2(x, y);
        }
    }

    private string[] Lines()
    {
        return _text.Replace("\r\n", "\n").Split('\n');
    }
}
