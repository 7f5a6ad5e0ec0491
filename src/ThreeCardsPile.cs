/*
 * Swipe-controlled card pile: releasing above the press point shows the next card and releasing
 * below shows the previous one, cycling through eight. The puzzle's cards list must hold at least
 * eight textures.
 */
using UnityEngine;

public class ThreeCardsPile : MonoBehaviour {

	public int cardIndex;
	private float DownY;

	private ThreeCardsPuzzle _puzzle;

	private void Start () {
		_puzzle = FindObjectOfType(typeof(ThreeCardsPuzzle)) as ThreeCardsPuzzle;
	}

	public void OnMouseDown()
	{
		DownY = Input.mousePosition.y;
	}

	public void OnMouseUp()
	{
		if (_puzzle.IsSolved()) {
			return;
		}

		// An unchanged y keeps the current card. Up from 7 gives 8 % 8 = 0, and down from 0 wraps
		// to 7.
		if (Input.mousePosition.y > DownY) {
			cardIndex++;
		}
		else if (Input.mousePosition.y < DownY) {
			if(cardIndex == 0) {
				cardIndex = 7;
			} else {
				cardIndex--;
			}
		}
		cardIndex = cardIndex % 8;
		renderer.material.mainTexture = _puzzle.cards [cardIndex];
	}

	private void Update () {
	
	}
}
