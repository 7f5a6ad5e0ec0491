/*
 * Checks every frame whether all pieces have been stacked into one shape. Consecutive pieces in
 * the list must lie within 0.11 units of each other and within 3.85 degrees of yaw. When they do,
 * every piece is snapped onto the first, the level completion is queued, and the solved flag
 * freezes the pieces' own movement.
 */
using UnityEngine;
using System.Collections.Generic;

public class PonyPuzzleSolver : PuzzleBase {
	
	public ParticleSystem victoryEffect;

	private List<PonyPuzzlePiece> _pieces;
	private PonyPuzzlePiece _currentPiece;

	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;
	
	private bool _solved;

	public void onPieceMouseDown(PonyPuzzlePiece piece)
	{
		_currentPiece = piece;
		Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		float intersect;
		Vector3 drag = new Vector3 ();
		if (_dragPlane.Raycast (ray, out intersect)) {
			drag = ray.origin + ray.direction * intersect;
		}
		_lastDrag = _dragStart = drag;
	}

	public void onPieceMouseUp(PonyPuzzlePiece piece)
	{
		_currentPiece = null;
	}

	public void Start () {
		victoryEffect.enableEmission = false;
		_pieces = new List<PonyPuzzlePiece> (FindObjectsOfType(typeof(PonyPuzzlePiece)) as PonyPuzzlePiece[]);
		_solved = false;
		_dragPlane = new Plane (Vector3.up, Vector3.zero);
	}

	public void Update() {
		checkSolution ();
	}

	private void checkSolution()
	{
		bool result = true;
		//check that they are all the same angles and position
		for(int i = 0; i < _pieces.Count-1; i++)
		{
			// Only neighbouring pairs are compared, so error can build up along the list.
			// DeltaAngle handles wrap-around, so 359° and 2° count as 3° apart. With fewer than
			// two pieces the loop does not run and the puzzle counts as solved.
			if((_pieces[i].transform.position - _pieces[i+1].transform.position).magnitude > 0.11f || (Mathf.Abs (Mathf.DeltaAngle (_pieces[i].transform.localEulerAngles.y % 360, _pieces[i+1].transform.localEulerAngles.y % 360)) > 3.85f)) {
				result = false;
					break;
			}
		}
		_solved = result;
		if (result) {
			for(int i = 1; i < _pieces.Count; i++)
			{
				//lock them in position without overlap
				_pieces[i].transform.position = _pieces[0].transform.position;
				_pieces[i].transform.Rotate (_pieces[0].transform.eulerAngles - _pieces[i].transform.eulerAngles);
			}
			queueLevelComplete (2.0f);
		} else {
			victoryEffect.enableEmission = false;
		}
	}

	public bool IsSolved() {
		return _solved;
	}

	public override void resetPuzzle()
	{
		victoryEffect.enableEmission = false;
		// Clearing the flag lets the pieces resume moving.
		_solved = false;
	}
}
