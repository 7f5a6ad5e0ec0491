/*
 * Lays out a three-piece speech bubble around a TextMesh: a top, middle and bottom strip plus an
 * optional tail. The layout runs on Start and in Update, but only when the text string differs
 * from the last one laid out, so changing only the font size does not trigger it. The middle strip
 * takes either the rendered text size plus 40 units of width, or _fixedSize. The top and bottom
 * strips then take the middle's width and stack against its edges. SetText, SetFontSize and
 * SetCallBack pass through to the TextMesh and its optional typewriter component, and SetSize
 * feeds _fixedSize.
 */
using UnityEngine;

public class UIPuzzleSpeechBubble : MonoBehaviour
{
    public Transform _top;
    public Transform _middle;
    public Transform _bottom;
    public Transform _tail;
    public TextMesh _text;
    public bool _maintainTop;
    public bool _maintainSize;
    public bool _updateTailY;
    public bool _TailOnRight;
    public float _tailXOffset;
    public Vector2 _fixedSize;
    /// <summary>
    /// Last string laid out. UpdateBox compares against it, so Update does no work while the text
    /// stays the same.
    /// </summary>
    private string previousString;

	// Use this for initialization
	void Start ()
	{
        // UpdateBox reads _text with no null check, so when the field is left unassigned a child
        // named Text with a TextMesh is required.
        if (_text == null)
        {
            _text = transform.FindChild("Text").GetComponent<TextMesh>();
        }
        UpdateBox();
	}

	// Update is called once per frame
	void Update () 
	{
        UpdateBox();
	}

    public void UpdateBox()
    {
        if (previousString == _text.text)
        {
            return;
        }
        previousString = _text.text;
        Vector3 localScale = Vector3.one;
        Vector3 localPosition = Vector3.zero;
        Vector3 textsize = _text.renderer.bounds.size;

        // _fixedSize holds only the middle strip's size, because SetSize has already taken the top
        // and bottom heights off the height.
        if (_maintainSize)
        {
            localScale = _middle.localScale;
            localScale.x = _fixedSize.x;
            localScale.y = _fixedSize.y;
            _middle.localScale = localScale;

            localScale = _top.localScale;
            localScale.x = _middle.localScale.x;
            _top.localScale = localScale;
            localPosition = _top.localPosition;
            // Puts the top strip above the middle: the middle's centre plus half of each height.
            // Example: a middle at y 0 and 80 high with a top 10 high puts the top at y 45.
            localPosition.y = _middle.localPosition.y + _middle.localScale.y / 2 + _top.localScale.y / 2;
            _top.localPosition = localPosition;

            localScale = _bottom.localScale;
            localScale.x = _middle.localScale.x;
            _bottom.localScale = localScale;
            localPosition = _bottom.localPosition;
            localPosition.y = _middle.localPosition.y - _middle.localScale.y / 2 - _bottom.localScale.y / 2;
            _bottom.localPosition = localPosition;
            
        }
        else
        {
            localScale = _middle.localScale;
            // Example: text 200 by 50 gives a middle strip 240 by 50; the extra 40 is horizontal
            // padding only.
            localScale.x = textsize.x + 40.0f;
            localScale.y = textsize.y;
            _middle.localScale = localScale;

            // Keeps the top edge fixed: the text moves down by half its height plus the top
            // strip's height, and the middle follows it, so longer text makes the bubble grow
            // downward.
            if (_maintainTop)
            {
                localPosition = _text.transform.localPosition;
                localPosition.y = (-textsize.y / 2) - _top.localScale.y;
                _text.transform.localPosition = localPosition;

                localPosition = _middle.localPosition;
                localPosition.x = _text.transform.localPosition.x;
                localPosition.y = _text.transform.localPosition.y;
                _middle.localPosition = localPosition;
            }

            localScale = _top.localScale;
            localScale.x = _middle.localScale.x;
            _top.localScale = localScale;
            localPosition = _top.localPosition;
            localPosition.y = _middle.localPosition.y + _middle.localScale.y / 2 + _top.localScale.y / 2;
            _top.localPosition = localPosition;

            localScale = _bottom.localScale;
            localScale.x = _middle.localScale.x;
            _bottom.localScale = localScale;
            localPosition = _bottom.localPosition;
            localPosition.y = _middle.localPosition.y - _middle.localScale.y / 2 - _bottom.localScale.y / 2;
            _bottom.localPosition = localPosition;
        }
        if (_tail)
        {
            localPosition = _tail.localPosition;
            localScale = _tail.localScale;
            // _tailXOffset is a fraction of the middle width. The tail first sits just outside the
            // right or left edge and then moves by that fraction. Example: a middle 240 wide at x
            // 0, a tail 20 wide and offset -0.1 on the right give 120 + 10 - 24 = 106.
            if (_TailOnRight)
            {
                localPosition.x = _middle.localPosition.x + _middle.localScale.x / 2 + _tail.localScale.x / 2 + _tailXOffset * _middle.localScale.x;
            }
            else
            {
                localPosition.x = _middle.localPosition.x - _middle.localScale.x / 2 - _tail.localScale.x / 2 + _tailXOffset * _middle.localScale.x;
            }
            if (_updateTailY)
            {
                localPosition.y = _bottom.localPosition.y + _bottom.localScale.y + _tail.localScale.y / 2;
            }
            _tail.localPosition = localPosition;
        }
    }

    public void SetSize(float width, float height)
    {
        // Example: SetSize(300, 100) with top and bottom strips 10 high stores (300, 80), so the
        // whole bubble comes out 100 high. The new size only takes effect at the next relayout,
        // which needs a text change.
        _fixedSize = new Vector2(width, height - (_top.localScale.y + _bottom.localScale.y));
    }

    public void SetText(string text, UIPuzzleTypewriterText.UIPuzzleTypewriterTextCallBack callback = null)
    {
        if (_text)
        {
            _text.text = text;

            // The typewriter reveal, if there is one, starts after the full string is set, and the
            // callback is passed on to that component.
            if (_text.GetComponent<UIPuzzleTypewriterText>())
            {
                _text.GetComponent<UIPuzzleTypewriterText>().StartAnimation(callback);
            }
        }
    }

    public void SetCallBack(UIPuzzleTypewriterText.UIPuzzleTypewriterTextCallBack callback)
    {
        if (_text && _text.GetComponent<UIPuzzleTypewriterText>())
        {
            _text.GetComponent<UIPuzzleTypewriterText>().SetCallBack(callback);
        }
    }

    public void SetFontSize(int size)
    {
        if (_text)
        {
            _text.fontSize = size;
        }
    }

    public string GetText()
    {
        if (_text)
        {
            return _text.text;
        }
        return string.Empty;
    }
}
