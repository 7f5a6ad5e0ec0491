/*
 * Lays out a nine-slice speech bubble around a TextMeshPro text: corner, edge and middle pieces
 * plus an optional tail and yes button, optionally inside a scroll view. It also sizes a
 * BoxCollider it adds so that clicks reach OnMouseDown. Update relayouts through UpdateBox and
 * also runs a zoom-in: ZoomIn, or enabling with ZoomInOnEnable, sets the bubble and scroll view
 * scale to zero, and each frame eases it back toward one. SetText flags the scroll position to
 * jump to the bottom and starts the optional typewriter; the next UpdateBox then picks up the
 * changed string. A click finishes the typewriter at once when allowed and raises _ClickCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIPuzzleSpeechBubblePro : MonoBehaviour
{

    public Transform _topLeft;
    public Transform _top;
    public Transform _topRight;
    public Transform _middleLeft;
    public Transform _middle;
    public Transform _middleRight;
    public Transform _bottomLeft;
    public Transform _bottom;
    public Transform _bottomRight;
    public Transform _tail;
    public Transform _yesButton;
    public Transform _noButton;
    public TextMeshPro _text;
    public bool _maintainTop;
    public bool _maintainSize;
    public bool _updateTailY;
    public bool _updateTailX;
    public bool _TailOnRight;
    public bool _leftAnchor;
    /// <summary>
    /// Added unchanged to the tail position computed in UpdateBox, on whichever axes _updateTailX
    /// and _updateTailY turn on.
    /// </summary>
    public Vector2 _tailOffset;
    public Vector2 _fixedSize;
    public float _ZoomTime = 0.05f;
    /// <summary>
    /// Current zoom factor. At 1 the bubble is fully shown; any value below 1 makes Update keep
    /// animating.
    /// </summary>
    private float _ZoomScale = 1.0f;
    public bool applyQuestionOffset;
    public bool applyYesButtonAtBottom;
    private string previousString;
    /// <summary>
    /// Set by SetText. It is cleared once a layout finds scrolling is needed and moves the scroll
    /// bar to the bottom, so a new long text opens at its end.
    /// </summary>
    private bool _scrollUpdate;
    public RectTransform _scrollContent;
    public RectTransform _scrollView;
    public RectTransform _scrollBar;
    public Transform _Bubble;
    public bool ZoomInOnEnable;
    public bool InstantFinishOnClick = true;

    private float _ZoomVel;
    /// <summary>
    /// The size last given to the collider and returned by GetSize. It is the padded text size in
    /// the fitted layout, or the raw text size when _maintainSize is set.
    /// </summary>
    private Vector3 storedSize;
    private BoxCollider _boxCollider;

    public delegate void UIPuzzleSpeechBubbleProClickCallBack();
    public event UIPuzzleSpeechBubbleProClickCallBack _ClickCallBack;

    // Use this for initialization
    void Start()
    {
        // _boxCollider is private and not assigned before this point, so Start adds the collider
        // that OnMouseDown needs and that UpdateBox sizes.
        if (_boxCollider == null)
        {
            _boxCollider = this.gameObject.AddComponent<BoxCollider>();
        }
        UpdateBox();
    }

    void OnEnable()
    {
        // Restarts the zoom-in every time the object is activated, not only the first time.
        if (ZoomInOnEnable)
        {
            ZoomIn();
        }
    }

    /// <summary>
    /// Collapses the bubble and scroll view to zero scale; Update then grows them back.
    /// </summary>
    public void ZoomIn()
    {
        _ZoomScale = 0.0f;
        if (_Bubble)
        {
            _Bubble.transform.localScale = Vector3.zero;
        }
        if (_scrollView)
        {
            _scrollView.transform.localScale = Vector3.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateBox();

        // SmoothDamp eases the scale toward 1 over roughly _ZoomTime, using _ZoomVel as its
        // running velocity. Once _ZoomScale reaches 1, the else branch holds both transforms at
        // scale one every frame.
        if (_ZoomScale < 1.0)
        {
            _ZoomScale = Mathf.SmoothDamp(_ZoomScale, 1.0f, ref _ZoomVel, _ZoomTime);
            Vector3 scale = new Vector3(_ZoomScale, _ZoomScale, _ZoomScale);
            if (_Bubble)
            {
                _Bubble.transform.localScale = scale;
            }
            if (_scrollView)
            {
                _scrollView.transform.localScale = scale;
            }
        }
        else
        {
            if (_Bubble)
            {
                _Bubble.transform.localScale = Vector3.one;
            }
            if (_scrollView)
            {
                _scrollView.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Relayouts only when the text string changes or SetFontSize asks for it; typewriter reveal
    /// that does not change text does not trigger it.
    /// </summary>
    public void UpdateBox()
    {
        if (previousString == _text.text )
        {
            return;
        }
        // UpdateBox only ever sets this to true, so once the text has been left-aligned the bubble
        // stays left-anchored.
        if (_text.textContainer.anchorPosition == TextContainerAnchors.Left)
        {
            _leftAnchor = true;
        }
        previousString = _text.text;
        Vector3 localScale = Vector3.one;
        Vector3 localPosition = Vector3.zero;
        Vector3 textsize = _text.renderer.bounds.size;
        // The height comes from the text's preferred layout height instead of the rendered bounds.
        textsize.y = _text.preferredHeight;
        if (_maintainSize)
        {
            localScale = _middle.localScale;
            // The side pieces are subtracted so the outer width matches _fixedSize.x. Example:
            // _fixedSize 300 by 100 with 20-unit corners gives a middle 260 by 60.
            localScale.x = _fixedSize.x - _middleLeft.localScale.x - _middleRight.localScale.x;
            float reducedY = _fixedSize.y - _topLeft.localScale.y - _bottomRight.localScale.y;
            // A box shorter than its two corners gives a negative reducedY, and the clamp then
            // sets the middle height to zero.
            localScale.y = Mathf.Clamp(reducedY, 0.0f, reducedY);
            _middle.localScale = localScale;

            localScale = _middleLeft.localScale;
            localScale.y = reducedY;
            _middleLeft.localScale = localScale;
            localScale = _middleRight.localScale;
            localScale.y = reducedY;
            _middleRight.localScale = localScale;

            localPosition = _middleLeft.localPosition;
            // Each side piece is centred just outside the middle, at half the middle width plus
            // half its own. These positions leave out _middle.localPosition, so this branch treats
            // the middle as centred on the origin.
            localPosition.x = (-_middle.localScale.x - _middleLeft.localScale.x) / 2;
            _middleLeft.localPosition = localPosition;
            localPosition = _middleRight.localPosition;
            localPosition.x = (_middle.localScale.x + _middleRight.localScale.x) / 2;
            _middleRight.localPosition = localPosition;

            localScale = _top.localScale;
            localScale.x = _fixedSize.x - _topLeft.localScale.x - _topRight.localScale.x;
            _top.localScale = localScale;
            localPosition = _top.localPosition;
            localPosition.y = _topLeft.localScale.y / 2 + _middle.localScale.y / 2;
            _top.localPosition = localPosition;

            localPosition = _topLeft.localPosition;
            localPosition.x = (-_top.localScale.x - _topLeft.localScale.x) / 2;
            localPosition.y = _topLeft.localScale.y / 2 + _middle.localScale.y / 2;
            _topLeft.localPosition = localPosition;
            localPosition = _topRight.localPosition;
            localPosition.x = (_top.localScale.x + _topRight.localScale.x) / 2;
            localPosition.y = _topRight.localScale.y / 2 + _middle.localScale.y / 2;
            _topRight.localPosition = localPosition;

            localScale = _bottom.localScale;
            localScale.x = _fixedSize.x - _bottomLeft.localScale.x - _bottomRight.localScale.x;
            _bottom.localScale = localScale;
            localPosition = _bottom.localPosition;
            localPosition.y = (-_bottomLeft.localScale.y / 2) - (_middle.localScale.y / 2);
            _bottom.localPosition = localPosition;

            localPosition = _bottomLeft.localPosition;
            localPosition.x = (-_bottom.localScale.x - _bottomLeft.localScale.x) / 2;
            localPosition.y = (-_bottomLeft.localScale.y / 2) - _middle.localScale.y / 2;
            _bottomLeft.localPosition = localPosition;
            localPosition = _bottomRight.localPosition;
            localPosition.x = (_bottom.localScale.x + _bottomRight.localScale.x) / 2;
            localPosition.y = (-_bottomLeft.localScale.y / 2) - _middle.localScale.y / 2;
            _bottomRight.localPosition = localPosition;
        }
        else
        {
            bool scrollRequired = false;
            if (_scrollContent)
            {
                // The content rect takes the text width and the text height plus 40, leaving room
                // in the scroll view past the last line.
                _scrollContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, textsize.x );
                
                _scrollContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, textsize.y + 40.0f);
            }
            if (_scrollBar)
            {
                // When the text is taller than the scroll bar's rect, the box height is capped at
                // that height and the rest scrolls. Otherwise the bar is hidden and reset to the
                // top.
                scrollRequired = textsize.y > _scrollBar.rect.height;
                if (scrollRequired)
                {
                    textsize.y = _scrollBar.rect.height;
                    _scrollBar.gameObject.SetActive(true);
                }
                else
                {
                    _scrollBar.gameObject.SetActive(false);
                    _scrollBar.GetComponent<Scrollbar>().value = 0.0f; // up!
                }

                if (_scrollView)
                {
                    // The ScrollRect is enabled only while scrolling is needed, so short text
                    // cannot be dragged.
                    _scrollView.gameObject.GetComponent<ScrollRect>().enabled = (scrollRequired); 
                    if (_scrollUpdate)
                    {
                        if (_scrollContent)
                        {
                            // The jump to the bottom happens on the first layout after SetText
                            // that needs scrolling. A text that fits leaves the flag set for a
                            // later layout.
                            if (scrollRequired && _scrollBar)
                            {
                                _scrollBar.GetComponent<Scrollbar>().value = 1.0f; // down
                                _scrollUpdate = false;
                            }
                        }
                    }
                    
                }
            }
            // Adds 40 units of padding on each axis. With scrolling and _maintainTop, the vertical
            // padding is taken back off below.
            textsize.x += 40.0f;
            textsize.y += 40.0f;
            float middleMove = 0.0f;
            float leftOffset = 0.0f;
            if (_maintainTop)
            {
                if (scrollRequired)
                {
                    textsize.y -= 40.0f;
                }
                localPosition = _text.transform.localPosition;
                // Places the text's centre so that its top edge stays at the top strip's height as
                // the text grows. Example: a padded height of 140 and a top 20 high give y = -70 +
                // 20 = -50.
                localPosition.y = (-textsize.y / 2) + _top.localScale.y; 
                if (_scrollContent)
                {
                    _scrollContent.transform.localPosition = localPosition;
                    if (!scrollRequired)
                    {
                        localPosition = _text.transform.localPosition;
                        localPosition.y = transform.localPosition.y;
                        _text.transform.localPosition = localPosition;
                    }
                }
                else
                {
                    _text.transform.localPosition = localPosition;
                }
                
                localPosition = _middle.localPosition;
                if (_scrollContent)
                {
                    localPosition.x = _scrollContent.transform.localPosition.x;
                    // middleMove records how far the middle moves vertically. The side pieces keep
                    // their earlier y and are shifted by the same amount further down.
                    middleMove = _scrollContent.transform.localPosition.y - localPosition.y;
                    localPosition.y = _scrollContent.transform.localPosition.y;
                }
                else
                {
                    localPosition.x = _text.transform.localPosition.x;
                    middleMove = _text.transform.localPosition.y - localPosition.y;
                    localPosition.y = _text.transform.localPosition.y;
                }
                _middle.localPosition = localPosition;
            }
            if (_leftAnchor)
            {
                localPosition = _middle.localPosition;
                leftOffset = _middleLeft.localScale.x + _middleRight.localScale.x;
                // With a left anchor, the middle moves right by half the padded width less half a
                // side piece, so the box grows rightward from the text's x.
                localPosition.x = _text.transform.localPosition.x + (textsize.x / 2) - (_middleLeft.localScale.x / 2);
                _middle.localPosition = localPosition;
            }

            localScale = _middle.localScale;
            // Example: text 200 by 60 padded to 240 by 100 with 20-unit corners gives a middle 200
            // by 60. The top and bottom strips then take a width of 200 and sit 10 + 30 = 40 above
            // and below the middle's centre.
            localScale.x = textsize.x - _middleLeft.localScale.x - _middleRight.localScale.x;
            float reducedY = textsize.y - _topLeft.localScale.y - _bottomRight.localScale.y;
            localScale.y = Mathf.Clamp(reducedY, 0.0f, reducedY);
            _middle.localScale = localScale;

            localScale = _middleLeft.localScale;
            localScale.y = reducedY;
            _middleLeft.localScale = localScale;
            localScale = _middleRight.localScale;
            localScale.y = reducedY;
            _middleRight.localScale = localScale;

            localPosition = _middleLeft.localPosition;
            // Unlike the fixed-size branch, every piece here is offset by _middle.localPosition,
            // so the frame follows the middle after _maintainTop or _leftAnchor has moved it.
            localPosition.x = (-_middle.localScale.x - _middleLeft.localScale.x) / 2 + _middle.localPosition.x;
            localPosition.y += middleMove;
            _middleLeft.localPosition = localPosition;
            localPosition = _middleRight.localPosition;
            localPosition.x = (_middle.localScale.x + _middleRight.localScale.x) / 2 + _middle.localPosition.x;
            localPosition.y += middleMove;
            _middleRight.localPosition = localPosition;
            
            localScale = _top.localScale;
            localScale.x = textsize.x - _topLeft.localScale.x - _topRight.localScale.x;
            _top.localScale = localScale;
            localPosition = _top.localPosition;
            localPosition.y = _topLeft.localScale.y / 2 + _middle.localScale.y / 2 + _middle.localPosition.y;
            localPosition.x = _middle.localPosition.x;
            _top.localPosition = localPosition;

            localPosition = _topLeft.localPosition;
            localPosition.x = (-_top.localScale.x - _topLeft.localScale.x) / 2 + _middle.localPosition.x;
            localPosition.y = _topLeft.localScale.y / 2 + _middle.localScale.y / 2 + _middle.localPosition.y;
            _topLeft.localPosition = localPosition;
            localPosition = _topRight.localPosition;
            localPosition.x = (_top.localScale.x + _topRight.localScale.x) / 2 + _middle.localPosition.x;
            localPosition.y = _topRight.localScale.y / 2 + _middle.localScale.y / 2 + _middle.localPosition.y;
            _topRight.localPosition = localPosition;

            localScale = _bottom.localScale;
            localScale.x = textsize.x - _bottomLeft.localScale.x - _bottomRight.localScale.x;
            _bottom.localScale = localScale;
            localPosition = _bottom.localPosition;
            localPosition.y = (-_bottomLeft.localScale.y / 2) - (_middle.localScale.y / 2) + _middle.localPosition.y;
            localPosition.x = _middle.localPosition.x;
            _bottom.localPosition = localPosition;

            localPosition = _bottomLeft.localPosition;
            localPosition.x = (-_bottom.localScale.x - _bottomLeft.localScale.x) / 2 + _middle.localPosition.x;
            localPosition.y = (-_bottomLeft.localScale.y / 2) - _middle.localScale.y / 2 + _middle.localPosition.y;
            _bottomLeft.localPosition = localPosition;
            localPosition = _bottomRight.localPosition;
            localPosition.x = (_bottom.localScale.x + _bottomRight.localScale.x) / 2 + _middle.localPosition.x;
            localPosition.y = (-_bottomLeft.localScale.y / 2) - _middle.localScale.y / 2 + _middle.localPosition.y;
            _bottomRight.localPosition = localPosition;
        }

        if (applyYesButtonAtBottom)
        {
            if (_yesButton)
            {
                localPosition = _yesButton.localPosition;
                localScale = _yesButton.localScale;
                // The yes button's y is the bottom strip's centre plus the button's own height.
                localPosition.y = (_bottom.localPosition.y + localScale.y);
                _yesButton.localPosition = localPosition;
            }
        }

        if (_tail)
        {
            localPosition = _tail.localPosition;
            localScale = _tail.localScale;
            if (_updateTailY)
            {
                // The tail hangs below the bottom strip: the bottom's centre minus half the
                // strip's height and half the tail's height, plus the offset. Example: a bottom at
                // -60 and 20 high with a tail 30 high and offset 0 gives -60 - 25 = -85.
                localPosition.y = _bottom.localPosition.y - (localScale.y + _bottom.localScale.y) / 2 + _tailOffset.y;
            }
            if (_updateTailX)
            {
                // The tail's x is the left side piece's centre minus the full tail width, plus the
                // offset.
                localPosition.x = _middleLeft.localPosition.x - localScale.x / 1 + _tailOffset.x;
            }
            _tail.localPosition = localPosition;
        }
        storedSize = textsize;
        if (_boxCollider)
        {
            _boxCollider.size = (storedSize);
            Vector3 colliderCenter = _boxCollider.center;
            // The collider centre moves to z -1 and keeps its x and y.
            colliderCenter.z = -1;
            _boxCollider.center = colliderCenter;
        }
    }

    public void SetSize(float width, float height)
    {
        // The full height is stored: the layout takes the top and bottom heights off _fixedSize.y.
        _fixedSize = new Vector2(width, height);
    }

    public void SetText(string text, UIPuzzleTypewriterTextPro.UIPuzzleTypewriterTextCallBack callback = null)
    {
        if (_text)
        {
            _text.text = text;
            // Flags the next layout that needs scrolling to jump to the bottom.
            _scrollUpdate = true;
            if (_text.GetComponent<UIPuzzleTypewriterTextPro>())
            {
                // The typewriter starts after the full string is set, so the next UpdateBox lays
                // the bubble out for the complete text.
                _text.GetComponent<UIPuzzleTypewriterTextPro>().StartAnimation(callback);
            }
        }
    }

    public void SetCallBack(UIPuzzleTypewriterTextPro.UIPuzzleTypewriterTextCallBack callback)
    {
        if (_text && _text.GetComponent<UIPuzzleTypewriterTextPro>())
        {
            _text.GetComponent<UIPuzzleTypewriterTextPro>().SetCallBack(callback);
        }
    }

    public void SetQuestionMode(bool active)
    {
        if (_yesButton)
        {
            _yesButton.gameObject.SetActive(active);
        }
        if (_noButton)
        {
            _noButton.gameObject.SetActive(active);
        }

        if (active && applyQuestionOffset)
        {
            Vector3 localPosition = _text.transform.localPosition;
            // Moves the text left by the no button's width. _noButton must be assigned whenever
            // applyQuestionOffset is set, because it is used here without a check.
            localPosition.x = -_noButton.localScale.x;
            _text.transform.localPosition = localPosition;
        }
    }

    public void SetFontSize(int size)
    {
        if (_text)
        {
            _text.fontSize = size;
            // A null previousString never matches the current text, so the next UpdateBox lays the
            // bubble out again.
            previousString = null;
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

    public Vector3 GetSize()
    {
        return (storedSize);
    }

    public void SetBubbleColor(Color color)
    {
        if (_Bubble)
        {
            for (int i = 0; i < _Bubble.childCount; i++)
            {
                // Each direct child of _Bubble gets the colour on its own material instance,
                // because renderer.material hands out a per-renderer copy. Deeper descendants are
                // not changed.
                _Bubble.GetChild(i).renderer.material.SetColor("_Color", color);
            }
        }
    }

    public void OnMouseDown()
    {
        Debug.Log("Speech Bubble pressed!");
        // This depends on the collider added in Start. Without _text, neither the typewriter
        // finish nor _ClickCallBack happens.
        if (_text)
        {
            if (InstantFinishOnClick)
            {
                UIPuzzleTypewriterTextPro type = _text.gameObject.GetComponent<UIPuzzleTypewriterTextPro>();
                if (type != null)
                {
                    type.InstantFinish();
                }
            }
            if (_ClickCallBack != null)
            {
                _ClickCallBack();
            }
        }
    }
}
