/*
 * Copies the y or x of a given Vector2 onto the Scrollbar found on this object in Start; calls
 * made before Start, or without a Scrollbar, do nothing.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIScrollBar : MonoBehaviour {
	private Scrollbar _scrollBar;

	void Start () {
		_scrollBar = GetComponent<Scrollbar>();
	}
	
	void Update () {
	}

	public void UpdateVertical(Vector2 value)
	{
		if (_scrollBar)
		{
			_scrollBar.value = value.y;
		}
	}

	public void UpdateHorizontal(Vector2 value)
	{
		if (_scrollBar)
		{
			_scrollBar.value = value.x;
		}
	}
}
