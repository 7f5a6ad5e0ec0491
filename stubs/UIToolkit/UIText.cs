// Stand-in for prime31 UIToolkit's UIText: a bitmap font that makes text instances.
using UnityEngine;

public class UIText
{
    private readonly UIToolkit _manager;

    public UIText(UIToolkit manager, string fontFilename, string textureFilename)
    {
        _manager = manager;
    }

    // White, left- and top-aligned text at (xPos, yPos) pixels from the screen's top-left.
    public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth)
    {
        return addTextInstance(text, xPos, yPos, scale, depth, Color.white,
            UITextAlignMode.Left, UITextVerticalAlignMode.Top);
    }

    public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth,
        Color color, UITextAlignMode alignMode, UITextVerticalAlignMode verticalAlignMode)
    {
        UITextInstance instance = new UITextInstance(_manager, text, scale, color);
        instance.localPosition = new Vector3(xPos, -yPos, depth);
        instance.alignMode = alignMode;
        instance.verticalAlignMode = verticalAlignMode;
        return instance;
    }
}
