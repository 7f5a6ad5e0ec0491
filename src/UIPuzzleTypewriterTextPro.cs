/*
 * Types out a TextMeshPro text with the same transparent-colour-tag reveal as the TextMesh
 * version, using TextMeshPro's short <#RRGGBBAA> tag. It adds InstantFinish to skip to the end and
 * IsFinished for polling. A willPause mode halts the timer outside the level game state, and
 * instantAppear reveals all but the last character at once.
 */
using UnityEngine;
using TouchScript.Gestures;
using TMPro;

public class UIPuzzleTypewriterTextPro : MonoBehaviour {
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
	
	TextMeshPro textMesh;

	public bool willPause = false;
	public bool instantAppear = false;
	
	private void Awake ()
	{
		textMesh = gameObject.GetComponent<TextMeshPro>();
	}

	private void Start ()
	{
	}

	public void InstantFinish()
	{
		if (_charaterIndex == _maxChars)
		{
			return;
		}
		_charaterIndex = _maxChars;
		
		// OnDisable restores the plain text and cancels invokes; the next-bubble invoke is
		// scheduled afterwards, so that cancel does not remove it.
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

	private void Update ()
	{

		// Each frame, when willPause is set and a GameManager exists, MoveIndex is cancelled
		// outside GameState_Level. It is restarted after the usual delay once play is back in the
		// level with characters left.
		if (GameManager.instance && willPause)
		{
			if (GameManager.instance.gameState != GameManager.GameState.GameState_Level)
			{
				if (IsInvoking("MoveIndex"))
				{
					CancelInvoke("MoveIndex");
				}
			}
			else if (_charaterIndex < _maxChars && !IsInvoking("MoveIndex"))
			{
				InvokeRepeating("MoveIndex", delay, speed);
			}
		}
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
			// For example, "Hi" starts at index 1, so the first MoveIndex shows "H" with "i"
			// hidden and the next tick shows the plain text; an empty string stays at 0.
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
