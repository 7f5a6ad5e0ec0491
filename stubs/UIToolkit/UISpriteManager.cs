// Stand-in for prime31 UIToolkit's UISpriteManager: makes sprites, runs their touches and tweens.
using System.Collections.Generic;
using UnityEngine;

// Each frame it passes the pointer to its touchable sprites and advances their tweens.
public class UISpriteManager : MonoBehaviour
{
    internal readonly List<UITouchableSprite> touchables = new List<UITouchableSprite>();
    internal readonly List<UIAnimation> animations = new List<UIAnimation>();
    private readonly UITouchTracker _tracker = new UITouchTracker();

    // A plain sprite at (xPos, yPos) pixels from the screen's top-left.
    public UISprite addSprite(string name, int xPos, int yPos)
    {
        return new UISprite(this, name, xPos, yPos);
    }

    private void Update()
    {
        _tracker.Track(touchables);
        foreach (UIAnimation animation in animations.ToArray())
        {
            if (animation.Step(Time.deltaTime))
            {
                animations.Remove(animation);
                animation.Complete();
            }
        }
    }
}
