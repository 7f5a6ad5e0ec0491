/*
 * Types out a TextMeshProUGUI text by inserting a transparent <#RRGGBB00> tag before the first
 * hidden character and moving it one step per timer tick. Unlike the TextMeshPro version,
 * MoveIndex steps over rich-text tags already in the text, and there is no pause mode.
 * InstantFinish, which the speech bubble calls on a click, jumps to the plain text and runs the
 * callback.
 */
using UnityEngine;
using TouchScript.Gestures;
using TMPro;

public class UIPuzzleTypewriterTextProUGUI : MonoBehaviour {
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
	
	TextMeshProUGUI textMesh;
	
	public bool instantAppear = false;
	
	private void Awake ()
	{
		textMesh = gameObject.GetComponent<TextMeshProUGUI>();
	}
	
	private void Start ()
	{
	}
	
	private void OnDisable()
	{
		if (originalString != null)
		{
			textMesh.text = originalString;
			CancelInvoke();
		}
	}
	
	private void OnEnable()
	{
		if (playOnEnable)
		{
			StartAnimation();
		}
	}
	
	public void InstantFinish()
	{
		if (_charaterIndex == _maxChars)
		{
			return;
		}
		_charaterIndex = _maxChars;
		
		// Restores the plain text and cancels pending invokes before the next bubble is scheduled,
		// so that schedule survives.
		OnDisable();
		
		if (_callBack != null)
		{
			_callBack();
		}
		if (nextSpeechBubble != null)
		{
			Invoke("ActivateNextSpeechBubble", nextSpeechDelay);
		}
	}
	public bool IsFinished()
	{
		return _charaterIndex >= _maxChars;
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
		// A tag in the text is passed over whole, so the colour tag never lands inside it.
		while (_charaterIndex < _maxChars && originalString[_charaterIndex] == '<' && originalString.IndexOf('>', _charaterIndex) > _charaterIndex)
		{
			_charaterIndex = originalString.IndexOf('>', _charaterIndex) + 1;
		}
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
		temp += "</color>";
		temp = temp.Insert(_charaterIndex, "<" + colorString + ">");
		
		textMesh.text = temp;
		
		_charaterIndex++;
	}
	
	public void StartAnimation(UIPuzzleTypewriterTextCallBack callback = null)
	{
		if (textMesh == null)
		{
			return;
		}
		Debug.Log("START ANIMATION on TEXT: " + textMesh.text);
		_callBack = callback;
		CancelInvoke();
		
		// While a reveal runs, the text shows its colour tag, so the original is kept then.
		if (_charaterIndex == 0 || textMesh.text != (originalString + "</color>").Insert(_charaterIndex - 1, "<" + colorString + ">"))
		{
			originalString = textMesh.text;
		}
		originalColor = textMesh.color;
		
		colorString = "#";
		colorString += originalColor.r.ToString("X2");
		colorString += originalColor.g.ToString("X2");
		colorString += originalColor.b.ToString("X2");
		colorString += "00";
		
		_maxChars = originalString.Length;
		_charaterIndex = 0;
		
		if (instantAppear)
		{
			// Starting one before the end leaves only the last position for the first MoveIndex to
			// tag, and tag skipping still applies from there.
			_charaterIndex = Mathf.Max(_maxChars-1, 0);
		}
		MoveIndex();
		InvokeRepeating("MoveIndex", delay, speed);
	}
	
	public void SetCallBack(UIPuzzleTypewriterTextCallBack callback)
	{
		_callBack = callback;
	}
}
