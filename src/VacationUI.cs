/*
 * Finds the scene's multiple-choice puzzle, sets the three paid amounts to 9 and the kept amount
 * to 2, then prepares the UI.
 */
using UnityEngine;

public class VacationUI : UIBase 
{
	public UIToolkit puzzleAssets; // Reference to puzzleAssets

	//state of machines
	MultipleChoicePuzzle _puzzle = null;

	int _paid1 = 0;
	int _paid2 = 0;
	int _paid3 = 0;
	int _kept = 0;

	// Use this for initialization
	public void Start () 
	{
		_puzzle = FindObjectOfType(typeof(MultipleChoicePuzzle))as MultipleChoicePuzzle;
		_paid1 = _paid2 = _paid3 = 9;
		_kept = 2;

		prepareUI();
	}
	
	public override void prepareUI()
	{
		
	}
	/// <summary>
	/// The result is clamped to the range 0 to 30, so adjusting 28 by 5 gives 30.
	/// </summary>
	private void adjustAndClampDollas(ref int value, int adjustment)
	{
		value = value + adjustment;
		value = Mathf.Clamp(value, 0, 30);
	}
}
