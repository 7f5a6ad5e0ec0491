/*
 * Button for the first PetsPuzzle found in the scene: it either submits or adds answerAmount,
 * which may be negative, to the current answer.
 */
using UnityEngine;

public class PetsPuzzleButton : MonoBehaviour {

	public bool isSubmitButton;
	public int answerAmount;

	private PetsPuzzle _puzzle;

	private void Start() {
		_puzzle = FindObjectOfType(typeof(PetsPuzzle)) as PetsPuzzle;
	}

	public void OnMouseUp()
	{
		if(_puzzle) {
			if (isSubmitButton) {
				_puzzle.checkSolution();
			} else {
				_puzzle.currentAnswer+= answerAmount;
			}
		}
	}

	private void Update() {

	}
}
