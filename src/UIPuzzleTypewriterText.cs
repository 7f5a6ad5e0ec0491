/*
 * Reveals a TextMesh's text one character at a time by inserting a colour tag with alpha 00 before
 * the next hidden character, so everything from there on is transparent. StartAnimation captures
 * the text and colour and starts MoveIndex on a repeating timer. MoveIndex advances one position
 * per tick; at the end it restores the plain text, runs the callback and can activate a follow-up
 * object after a delay.
 */
using UnityEngine;
using TouchScript.Gestures;

public class UIPuzzleTypewriterText : MonoBehaviour {
	public float delay = 0.025f;
	public float speed = 0.025f;

	private int _charaterIndex;
	private int _maxChars;

	public bool playOnEnable = true;

	private Color32 originalColor;
	private string colorString;

	private string originalString;

	public GameObject nextSpeechBubble;
	public float nextSpeechDelay = 1.25f;

	public delegate void UIPuzzleTypewriterTextCallBack();
	public event UIPuzzleTypewriterTextCallBack _callBack;
	
	TextMesh textMesh;
	
	private void Awake ()
	{
		textMesh = gameObject.GetComponent<TextMesh>();
	}

	private void Start ()
	{
	}

	/// <summary>
	/// Disabling restores the plain text and stops every pending invoke, including a scheduled next
	/// bubble.
	/// </summary>
	private void OnDisable()
	{
		if (originalString != null)
		{
			textMesh.text = originalString;
		}
		CancelInvoke();
	}

	private void OnEnable()
	{
		if (playOnEnable)
		{
			StartAnimation();
		}
	}

	private void Update ()
	{
	}

	private void ActivateNextSpeechBubble()
	{
		if (nextSpeechBubble != null)
		{
			nextSpeechBubble.SetActive(true);
		}
	}
	
	private void MoveIndex()
	{
		if (_charaterIndex == _maxChars)
		{
			CancelInvoke();
			textMesh.text = originalString;
			if (_callBack != null)
			{
				_callBack();
			}
			if (nextSpeechBubble != null)
			{
				Invoke("ActivateNextSpeechBubble", nextSpeechDelay);
			}
			return;
		}
		
		// change char
		string temp = originalString; // the string
		// For example, white "Hi" gives "<color=#FFFFFF00>Hi</color>" at index 0, with everything
		// hidden, then "H<color=#FFFFFF00>i</color>", and at index 2 the plain text.
		temp += "</color>";
		temp = temp.Insert(_charaterIndex, "<color=" + colorString + ">");
		textMesh.text = temp;
		
		_charaterIndex++;
	}

	public void StartAnimation(UIPuzzleTypewriterTextCallBack callback = null)
	{
		if (textMesh == null)
		{
			return;
		}
		_callBack = callback;
		CancelInvoke();
		
		// While a reveal runs, the text shows its colour tag, so the original is kept then.
		if (_charaterIndex == 0 || textMesh.text != (originalString + "</color>").Insert(_charaterIndex - 1, "<color=" + colorString + ">"))
		{
			originalString = textMesh.text;
		}
		originalColor = textMesh.color;
		
		colorString = "#";
		// Each channel becomes two hex digits; the 00 alpha is what hides the tagged part.
		colorString += originalColor.r.ToString("X2");
		colorString += originalColor.g.ToString("X2");
		colorString += originalColor.b.ToString("X2");
		colorString += "00";
		
		_maxChars = originalString.Length;
		_charaterIndex = 0;
		
		MoveIndex();
		InvokeRepeating("MoveIndex", delay, speed);
	}

	public void SetCallBack(UIPuzzleTypewriterTextCallBack callback)
	{
		_callBack = callback;
	}
}
