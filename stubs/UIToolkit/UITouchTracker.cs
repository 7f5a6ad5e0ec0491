// Stand-in plumbing for prime31 UIToolkit: follows the pointer for one manager's sprites.
using System.Collections.Generic;
using UnityEngine;

// Finger 0 (the left mouse button): the sprite a press began on hears of its moves and release.
internal class UITouchTracker
{
    private bool _wasDown;
    private UITouchableSprite _pressed;

    internal void Track(List<UITouchableSprite> touchables)
    {
        bool down = Input.GetMouseButton(0);
        Vector3 mouse = Input.mousePosition;
        // Input is bottom-left origin; the toolkit measures from the top-left.
        Vector2 point = new Vector2(mouse.x, Screen.height - mouse.y);
        if (down && !_wasDown)
        {
            _pressed = TopmostAt(touchables, point);
            if (_pressed != null)
            {
                _pressed.OnTouchBegan();
            }
        }
        else if (down && _pressed != null)
        {
            if (_pressed.touchable)
            {
                _pressed.OnTouchMoved(_pressed.HitTest(point));
            }
            else
            {
                _pressed.highlighted = false;
                _pressed = null;
            }
        }
        else if (!down && _pressed != null)
        {
            UITouchableSprite released = _pressed;
            _pressed = null;
            released.OnTouchEnded(released.touchable && released.HitTest(point));
        }
        _wasDown = down;
    }

    // The last-made touchable sprite under the point.
    private static UITouchableSprite TopmostAt(List<UITouchableSprite> touchables, Vector2 point)
    {
        for (int i = touchables.Count - 1; i >= 0; i--)
        {
            if (touchables[i].touchable && touchables[i].HitTest(point))
            {
                return touchables[i];
            }
        }
        return null;
    }
}
