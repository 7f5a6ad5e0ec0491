/*
 * Button for the first TheRedHeadPuzzle in the scene: it either submits the answer or adds amount
 * to the age at index.
 */
using UnityEngine;

public class TheRedHeadPuzzleButton : MonoBehaviour {

	public bool isSubmitButton;
	public int index;
	public int amount;

	private TheRedHeadPuzzle _puzzle;
	private void Start () {
		_puzzle = FindObjectOfType(typeof(TheRedHeadPuzzle)) as TheRedHeadPuzzle;
	}

	public void OnMouseUp()
	{
		if(_puzzle) {
			if (isSubmitButton) {
				_puzzle.checkSolution();
			} else {
				_puzzle.AddAge(amount, index);
				_puzzle.UpdateNumbers();
			}
		}
	}

	private void Update () {
	
	}
}
