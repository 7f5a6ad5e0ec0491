/*
 * Forwards mouse presses and releases on this piece to the scene's PrimaryColourPuzzleSolver,
 * which is found in Start.
 */
using UnityEngine;

public class PrimaryColourPiece : MonoBehaviour
{
	private PrimaryColourPuzzleSolver _solver;

	public void OnMouseDown()
	{
		_solver.onPieceMouseDown(this);
	}

	public void OnMouseUp()
	{
		_solver.onPieceMouseUp(this);
	}

	public void Start()
	{
		_solver = FindObjectOfType(typeof(PrimaryColourPuzzleSolver)) as PrimaryColourPuzzleSolver;
	}
}
