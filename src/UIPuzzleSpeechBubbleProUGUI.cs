/*
 * Sizes a nine-piece speech bubble to a TextMeshProUGUI text, reading each piece's localScale as
 * its width and height. UpdateBox does the work on every Update, but recomputes only for three
 * calls after each text change. It fits the pieces either to the text bounds, with an optional
 * scroll view and scrollbar, or to _fixedSize, then places the tail and resizes a BoxCollider
 * added in Start. SetText and OnMouseDown drive a typewriter component on the text object, while
 * ZoomIn and Update grow the bubble from zero scale back to one.
 */
using UnityEngine;
using TouchScript.Gestures;
using TMPro;
using UnityEngine.UI;

public class UIPuzzleSpeechBubbleProUGUI : MonoBehaviour 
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

	public TextMeshProUGUI _text;

	public bool _maintainTop = false;
	public bool _maintainSize = false;
	public bool _fixSingleLineTail = true;
	public bool _updateTailY = true;
	public bool _TailOnRight = false;
	public bool _leftAnchor = false;
	
	public Vector2 _tailOffset;
	public Vector2 _fixedSize;

	public bool applyQuestionOffset = false;

	private string previousString = null;
	/// <summary>
	/// Layout runs still to do; set to 3 on each text change and decremented at the end of
	/// UpdateBox.
	/// </summary>
	private int updateFrames = 0;

	private Vector3 storedSize;

	private BoxCollider _boxCollider;

	private bool _scrollUpdate = false;
	public RectTransform _scrollContent;
	public RectTransform _scrollView;
	public RectTransform _scrollBar;

	public bool ZoomInOnEnable = false;
	public Transform _Bubble;
	public float _ZoomTime = 0.05f;
	private float _ZoomScale = 1.0f;
	private float _ZoomVel = 0.0f;

	void Start ()
	{
		// The collider lets Unity deliver OnMouseDown, and UpdateBox keeps its size matched to the
		// bubble.
		if (_boxCollider == null)
		{
			_boxCollider = this.gameObject.AddComponent<BoxCollider>();
		}
		UpdateBox();
	}
	
	void OnEnable ()
	{
		if (ZoomInOnEnable)
		{
			ZoomIn();
		}
	}

	void Update ()
	{
		UpdateBox();

		// While zooming, the bubble, the scroll view and the scrollbar value follow one factor,
		// which SmoothDamp eases toward 1 over roughly _ZoomTime seconds.
		if (_ZoomScale < 1.0f)
		{
			_ZoomScale = Mathf.SmoothDamp(_ZoomScale, 1.0f, ref _ZoomVel, _ZoomTime);
			Vector3 sc = new Vector3(_ZoomScale, _ZoomScale, _ZoomScale);
			if (_Bubble)
			{
				_Bubble.transform.localScale = sc;
			}
			if (_scrollView)
			{
				_scrollView.transform.localScale = sc;
			}
			if (_scrollBar && _scrollBar.gameObject.activeInHierarchy)
			{
				_scrollBar.GetComponent<Scrollbar>().value = _ZoomScale;
			}
		}
		else if (updateFrames > 0)
		{
			// After the zoom, unit scale is reapplied only while a layout run is pending.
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

	public void UpdateBox()
	{
		// A change triggers this run and the next two; after that the early return skips all work
		// until the text changes again.
		if (previousString != _text.text)
		{
			updateFrames = 3;
		}

		if (previousString == _text.text && updateFrames <= 0)
		{
			return;
		}

		previousString = _text.text;

		Vector3 scale = Vector3.one;
		Vector3 pos = Vector3.zero;
		Vector3 size = _text.bounds.size;

		// The box is centred on the local origin, so each half-size is the text's extent plus its
		// centre's distance from the origin: extent 50 with centre x -10 gives width 120.
		size.x = (_text.bounds.extents.x + Mathf.Abs(_text.bounds.center.x)) * 2.0f;
		size.y = (_text.bounds.extents.y + Mathf.Abs(_text.bounds.center.y)) * 2.0f;

		
		// This layout is built around the origin. With _fixedSize (300, 200) and 20-unit corners
		// and sides, the middle becomes 260 by 160, the left side sits at x = (-260 - 20) / 2 =
		// -140 and the top row at y = (20 + 160) / 2 = 90.
		if (_maintainSize)
		{
			// MIDDLE
			scale = _middle.localScale;
			scale.x = _fixedSize.x - _middleLeft.localScale.x - _middleRight.localScale.x;
			float fixSize = _fixedSize.y - _topLeft.localScale.y - _bottomRight.localScale.y;
			// Clamp with bounds 0 and fixSize turns a negative height such as -5 into 0 and leaves
			// a positive one unchanged.
			scale.y = Mathf.Clamp(fixSize, 0.0f, fixSize);
			_middle.localScale = scale;

			//MIDDLE SIDES
			scale = _middleLeft.localScale;
			scale.y = fixSize;
			_middleLeft.localScale = scale;

			scale = _middleRight.localScale;
			scale.y = fixSize;
			_middleRight.localScale = scale;

			pos = _middleLeft.localPosition;
			pos.x = (-_middle.localScale.x - _middleLeft.localScale.x) / 2f;
			_middleLeft.localPosition = pos;

			pos = _middleRight.localPosition;
			pos.x = (_middle.localScale.x + _middleRight.localScale.x) / 2f;
			_middleRight.localPosition = pos;

			// TOP
			scale = _top.localScale;
			scale.x = _fixedSize.x - _topLeft.localScale.x - _topRight.localScale.x;
			_top.localScale = scale;
			
			pos = _top.localPosition;
			pos.y = (_topLeft.localScale.y + _middle.localScale.y) / 2f;
			_top.localPosition = pos;
			
			pos = _topLeft.localPosition;
			pos.x = (-_top.localScale.x - _topLeft.localScale.x) / 2f;
			pos.y = (_topLeft.localScale.y + _middle.localScale.y) / 2f;
			_topLeft.localPosition = pos;
			
			pos = _topRight.localPosition;
			pos.x = (_top.localScale.x + _topRight.localScale.x) / 2f;
			pos.y = (_topRight.localScale.y + _middle.localScale.y) / 2f;
			_topRight.localPosition = pos;
			
			// BOTTOM
			scale = _bottom.localScale;
			scale.x = _fixedSize.x - _bottomLeft.localScale.x - _bottomRight.localScale.x;
			_bottom.localScale = scale;
			
			pos = _bottom.localPosition;
			pos.y = (-_bottomLeft.localScale.y - _middle.localScale.y) / 2f;
			_bottom.localPosition = pos;
			
			pos = _bottomLeft.localPosition;
			pos.x = (-_bottom.localScale.x - _bottomLeft.localScale.x) / 2f;
			pos.y = (-_bottomLeft.localScale.y - _middle.localScale.y) / 2f;
			_bottomLeft.localPosition = pos;
			
			pos = _bottomRight.localPosition;
			pos.x = (_bottom.localScale.x + _bottomRight.localScale.x) / 2f;
			pos.y = (-_bottomLeft.localScale.y - _middle.localScale.y) / 2f;
			_bottomRight.localPosition = pos;
		}
		else
		{
			bool barActive = false;

			if (_scrollContent)
			{
				_scrollContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
				_scrollContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y + 40);
			}

			if (_scrollBar)
			{
				// If the text is taller than the bar's height less 20, scrolling turns on and the
				// height is capped at the bar's height; otherwise the bar is hidden and reset to
				// 0.
				if (size.y + 20 > _scrollBar.rect.height)
				{
					barActive = true;
					size.y = _scrollBar.rect.height;
					_scrollBar.gameObject.SetActive(true);
				}
				else
				{
					_scrollBar.gameObject.SetActive(false);
					_scrollBar.GetComponent<Scrollbar>().value = 0;
				}

				if (_scrollView)
				{
					_scrollView.gameObject.GetComponent<ScrollRect>().enabled = barActive;

					// Consumes the flag from SetText on the first run where the bar is active,
					// setting the bar to 1 once.
					if (_scrollUpdate && _scrollContent && barActive && _scrollBar)
					{
						_scrollBar.GetComponent<Scrollbar>().value = 1;
						_scrollUpdate = false;
					}
				}
			}

			// HEIGHT AND WIDTH
			size.x += 40;
			// Padding of 40 is added on each axis; under _maintainTop a scrolled height drops this
			// padding again and stays at the bar's height.
			size.y += 40;
			
			float barOffset = 0.0f;
			float leftOffset = 0.0f;
			
			// The text or scroll content goes to y = -size.y / 2 plus the top row's height, and
			// _middle moves to it; barOffset records _middle's vertical move for the side pieces.
			if (_maintainTop)
			{
				if (barActive)
				{
					size.y -= 40;
				}
				pos = _text.transform.localPosition;
				pos.y = -size.y / 2f + _top.localScale.y;
				if (_scrollContent)
				{
					_scrollContent.transform.localPosition = pos;

					if (!barActive)
					{
						pos = _text.transform.localPosition;
						pos.y = transform.localPosition.y;
						_text.transform.localPosition = pos;
					}
				}
				else
				{
					_text.transform.localPosition = pos;
				}
				
				pos = _middle.localPosition;
				if (_scrollContent)
				{
					pos.x = _scrollContent.transform.localPosition.x;
					barOffset = _scrollContent.transform.localPosition.y - pos.y;
					pos.y = _scrollContent.transform.localPosition.y;
				}
				else
				{
					pos.x = _text.transform.localPosition.x;
					barOffset = _text.transform.localPosition.y - pos.y;
					pos.y = _text.transform.localPosition.y;
				}
				_middle.localPosition = pos;
			}

			// _middle is moved to the text's x plus half the padded width, less half the left
			// side's width.
			if (_leftAnchor)
			{
				// MIDDLE POSITION
				pos = _middle.localPosition;

				leftOffset = _middleLeft.localScale.x + _middleRight.localScale.x;
				
				//LEFT FIX
				pos.x = _text.transform.localPosition.x + size.x / 2f - _middleLeft.localScale.x / 2f;

				
				_middle.localPosition = pos;
			}

			// MIDDLE
			scale = _middle.localScale;
			// This is the same nine-piece layout as the fixed-size branch, but every piece is
			// offset by _middle.localPosition so the bubble follows _middle.
			scale.x = size.x - _middleLeft.localScale.x - _middleRight.localScale.x;
			float fixHeight = size.y - _topLeft.localScale.y - _bottomRight.localScale.y;
			scale.y = Mathf.Clamp(fixHeight, 0.0f, fixHeight);
			_middle.localScale = scale;
			
			//MIDDLE SIDES
			scale = _middleLeft.localScale;
			scale.y = fixHeight;
			_middleLeft.localScale = scale;
			
			scale = _middleRight.localScale;
			scale.y = fixHeight;
			_middleRight.localScale = scale;
			
			pos = _middleLeft.localPosition;
			pos.x = (-_middle.localScale.x - _middleLeft.localScale.x) / 2f + _middle.localPosition.x;
			// Side pieces keep their own y, so barOffset is added to keep them level with _middle;
			// it is 0 unless _maintainTop ran.
			pos.y += barOffset;
			_middleLeft.localPosition = pos;
			
			pos = _middleRight.localPosition;
			pos.x = (_middle.localScale.x + _middleRight.localScale.x) / 2f + _middle.localPosition.x;
			pos.y += barOffset;
			_middleRight.localPosition = pos;
			
			// TOP
			scale = _top.localScale;
			scale.x = size.x - _topLeft.localScale.x - _topRight.localScale.x;
			_top.localScale = scale;
			
			pos = _top.localPosition;
			pos.y = (_topLeft.localScale.y + _middle.localScale.y) / 2f + _middle.localPosition.y;
			pos.x = _middle.localPosition.x;
			_top.localPosition = pos;
			
			pos = _topLeft.localPosition;
			pos.x = (-_top.localScale.x - _topLeft.localScale.x) / 2f + _middle.localPosition.x;
			pos.y = (_topLeft.localScale.y + _middle.localScale.y) / 2f + _middle.localPosition.y;
			_topLeft.localPosition = pos;
			
			pos = _topRight.localPosition;
			pos.x = (_top.localScale.x + _topRight.localScale.x) / 2f + _middle.localPosition.x;
			pos.y = (_topRight.localScale.y + _middle.localScale.y) / 2f + _middle.localPosition.y;
			_topRight.localPosition = pos;
			
			// BOTTOM
			scale = _bottom.localScale;
			scale.x = size.x - _bottomLeft.localScale.x - _bottomRight.localScale.x;
			_bottom.localScale = scale;
			
			pos = _bottom.localPosition;
			pos.y = (-_bottomLeft.localScale.y - _middle.localScale.y) / 2f + _middle.localPosition.y;
			pos.x = _middle.localPosition.x;
			_bottom.localPosition = pos;
			
			pos = _bottomLeft.localPosition;
			pos.x = (-_bottom.localScale.x - _bottomLeft.localScale.x) / 2f + _middle.localPosition.x;
			pos.y = (-_bottomLeft.localScale.y - _middle.localScale.y) / 2f + _middle.localPosition.y;
			_bottomLeft.localPosition = pos;
			
			pos = _bottomRight.localPosition;
			pos.x = (_bottom.localScale.x + _bottomRight.localScale.x) / 2f + _middle.localPosition.x;
			pos.y = (-_bottomLeft.localScale.y - _middle.localScale.y) / 2f + _middle.localPosition.y;
			_bottomRight.localPosition = pos;
		}
		
		// TAIL
		if (_tail)
		{
			pos = _tail.localPosition;
			scale = _tail.localScale;
			
			if (_updateTailY)
			{
				// Puts the tail's centre half the tail's height plus half the bottom row's height
				// below the bottom row's centre, so their edges meet.
				pos.y = _bottom.localPosition.y - (_tail.localScale.y + _bottom.localScale.y) / 2f;
			}
			
			pos.x += _tailOffset.x;
			pos.y += _tailOffset.y;
			_tail.localPosition = pos;

			if (_fixSingleLineTail)
			{
				// If the tail's top edge is above the middle's top edge, the tail is flipped with
				// a negative y scale and moved to a fixed y.
				if (pos.y + scale.y*0.5f > _middle.transform.localPosition.y + _middle.transform.localScale.y*0.5f)
				{
					scale.y = (Mathf.Abs(scale.y) * -1.0f);
					pos.y = 4.8f;
				}

				_tail.localScale = scale;
				_tail.localPosition = pos;
			}
		}
		
		// The collider gets size, which in the fixed-size branch is the unpadded text size rather
		// than _fixedSize.
		storedSize = size;
		
		if (_boxCollider)
		{			
			_boxCollider.size = storedSize;

			// The centre follows _middle because _maintainTop moves the bubble off the origin.
			if (_maintainTop)
			{
				Vector3 center = _boxCollider.center;
				center.y = _middle.localPosition.y;
				_boxCollider.center = center;
			}
		}
		
		updateFrames--;
	}
	
	/// <summary>
	/// Only the _maintainSize layout reads this, on its next run; setting it does not by itself
	/// start a run.
	/// </summary>
	public void SetSize(float width, float height)
	{
		// The full height is stored: the layout takes the top and bottom rows off _fixedSize.y.
		_fixedSize = new Vector2(width, height);
	}
	
	public void SetText(string text, UIPuzzleTypewriterTextProUGUI.UIPuzzleTypewriterTextCallBack callback = null)
	{
		if (_text)
		{
			// The new text makes the next UpdateBox refit the bubble, and _scrollUpdate lets a
			// later refit with an active bar move the scrollbar to 1.
			_text.text = text;
			_scrollUpdate = true;

			if (_text.GetComponent<UIPuzzleTypewriterTextProUGUI>())
			{
				_text.GetComponent<UIPuzzleTypewriterTextProUGUI>().StartAnimation(callback);
			}
		}
	}

	public void SetCallBack(UIPuzzleTypewriterTextProUGUI.UIPuzzleTypewriterTextCallBack callback)
	{
		if (_text && _text.GetComponent<UIPuzzleTypewriterTextProUGUI>())
		{
			_text.GetComponent<UIPuzzleTypewriterTextProUGUI>().SetCallBack(callback);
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
			Vector3 pos = _text.transform.localPosition;
			// The text's x is set to minus the no button's x scale, not shifted by it.
			pos.x = -_noButton.localScale.x;
			_text.transform.localPosition = pos;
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

	public void ZoomIn()
	{
		// Update eases this back toward 1, scaling the bubble and scroll view with it.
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

	/// <summary>
	/// Unity calls this on a click over the collider; it jumps the typewriter to its plain text,
	/// which runs its callback unless it had already finished.
	/// </summary>
	public void OnMouseDown ()
	{
		Debug.Log("Speech Bubble pressed!");
		if (_text)
		{
			UIPuzzleTypewriterTextProUGUI typeWriter = _text.gameObject.GetComponent<UIPuzzleTypewriterTextProUGUI>();
			if (typeWriter != null)
			{
				typeWriter.InstantFinish();
			}
		}
	}
}
