// Stand-in for prime31 UIToolkit's UIObjectAnimationExtensions: position/rotation/scale tweens.
using System;
using UnityEngine;

/// <summary>
/// Tweens a sprite's position, rotation or scale by adding an animation to its manager's list,
/// which that manager's Update advances.
/// </summary>
public static class UIObjectAnimationExtensions
{
    public static UIAnimation positionTo(this UIObject sprite, float duration, Vector3 target, Func<float, float> ease)
    {
        return Start(sprite, new UIAnimation(duration, sprite.localPosition, target, ease, v => sprite.localPosition = v));
    }

    public static UIAnimation eulerAnglesTo(this UIObject sprite, float duration, Vector3 target, Func<float, float> ease)
    {
        return Start(sprite, new UIAnimation(duration, sprite.eulerAngles, target, ease, v => sprite.eulerAngles = v));
    }

    public static UIAnimation scaleFromTo(this UIObject sprite, float duration, Vector3 start, Vector3 target,
        Func<float, float> ease)
    {
        sprite.localScale = start;
        return Start(sprite, new UIAnimation(duration, start, target, ease, v => sprite.localScale = v));
    }

    private static UIAnimation Start(UIObject sprite, UIAnimation animation)
    {
        sprite.manager.animations.Add(animation);
        return animation;
    }
}
