/*
 * Forwards mouse presses and releases on this piece to the ElephantPuzzleSolver found in the scene
 * at Start, passing itself so the solver knows which piece was touched.
 */
using UnityEngine;

public class ElephantPuzzlePiece : MonoBehaviour
{
	public int id;
	public Quaternion targetRotation;
	public bool allowRotate = true;

	private ElephantPuzzleSolver _solver;

	public void OnMouseDown()
	{
		_solver.onPieceMouseDown(this);
	}

	public void OnMouseUp()
	{
		_solver.onPieceMouseUp(this);
	}

	void Start()
	{
		_solver = FindObjectOfType(typeof(ElephantPuzzleSolver)) as ElephantPuzzleSolver;
	}
}
