/*
 * Runs a sliding puzzle on a three-row by five-column board of numbered pieces, where a drag moves
 * a whole row or column at once. Each piece reports mouse down and up here. Update waits until the
 * pointer has moved past a small threshold, picks an axis, and collects the pieces in that line
 * with downward raycasts. It then moves those pieces with the pointer and plays a click each time
 * the drag crosses a piece-size step. Board positions are read and written by raycasting into a
 * grid with 2.95-unit spacing. Scrambling and solution checks both go through that grid and skip
 * while any piece is still moving.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class New1415Puzzle : PuzzleBase {
	
	public ParticleSystem victoryEffect;

	public LayerMask frameLayer;
	public GameObject rightFrame;
	public GameObject bottomFrame;

	/// <summary>
	/// Signed distance the current line has been dragged along its axis since mouse down, used to
	/// count crossed piece-size steps.
	/// </summary>
	private float _dragDistance;
	/// <summary>
	/// Step index last reached by the drag; a click plays only when the newly computed index
	/// differs from it.
	/// </summary>
	private int _dragIndex;
	
	public SelectDifficulty _selectDifficulty;
	
	private List<New1415Piece> _pieces;
	private New1415Piece _currentPiece;
	/// <summary>
	/// Pieces moved together in the current drag; empty until an axis has been chosen.
	/// </summary>
	private List<New1415Piece> _currentPieces;
	
	private bool _verticalDragging;
	private bool _horizontalDragging;
	/// <summary>
	/// Horizontal plane through the world origin that mouse rays are projected onto.
	/// </summary>
	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;

	public void Awake() {
		if (_selectDifficulty) {
			// Registers itself with the difficulty selector when one is assigned.
			_selectDifficulty._puzzle = this;
		}
	}

	public void onPieceMouseDown(New1415Piece piece) {

		// Presses are ignored once the selector's timer has run out.
		if(_selectDifficulty != null && _selectDifficulty.PuzzleTimer() <= 0)
			return;

		
		Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		float intersect;
		Vector3 drag = new Vector3 ();
		// If the ray misses the plane, the start point stays at the origin.
		if (_dragPlane.Raycast (ray, out intersect)) {
			drag = ray.origin + ray.direction * intersect;
		}
		_dragStart = drag;
		_currentPiece = piece;
		_dragDistance = 0;
		_dragIndex = 0;
	}

	public void onPieceMouseUp(New1415Piece piece)
	{
		if(_selectDifficulty != null && _selectDifficulty.PuzzleTimer() <= 0)
			return;

		// Each piece in the dragged line is told to start moving on release, and the line is then
		// forgotten.
		foreach (New1415Piece p in _currentPieces) {
			p.StartMoving ();
		}
		_verticalDragging = false;
		_horizontalDragging = false;
		_currentPiece = null;
		_currentPieces.Clear ();
	}

	public void Start () {
		victoryEffect.enableEmission = false;
		_pieces = new List<New1415Piece> (FindObjectsOfType(typeof(New1415Piece)) as New1415Piece[]);
		_currentPieces = new List<New1415Piece> ();
		_dragPlane = new Plane (Vector3.up, Vector3.zero);
	}

	public void Update() {
		if (_currentPiece) {
			Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			float intersect;
			Vector3 dragDelta = Vector3.zero;
			if (_dragPlane.Raycast (ray, out intersect)) {
				Vector3 drag = ray.origin + ray.direction * intersect;
				// Per-frame pointer movement on the plane; it stays zero on frames where the ray
				// misses.
				dragDelta = drag - _lastDrag;
				_lastDrag = drag;
			}

			// No axis chosen yet, so this branch only measures the total drag since mouse down.
			if (_currentPieces.Count == 0 && !_verticalDragging && !_horizontalDragging) {
				Vector3 dragMovement = _lastDrag - _dragStart;
				float dragX = Mathf.Abs (dragMovement.x);
				float dragY = Mathf.Abs (dragMovement.z);
				
				// The world z axis stands for the vertical drag. If both offsets are exactly
				// equal, neither axis is chosen and the test repeats on the next frame.
				if (dragX > 0.15f || dragY > 0.15f) {
					if (dragX > dragY) {
						_horizontalDragging = true;
						getRow ();
					} else if (dragY > dragX) {
						_verticalDragging = true;
						getColumn ();
					}
				}
			} else {
				float dragStep = 0;
				foreach (New1415Piece p in _currentPieces) {
					if (p != null) {
						Vector3 pos = p.transform.localPosition;
						if (_verticalDragging) {
							// Per-frame steps are capped at 0.35 vertically and 0.4 horizontally,
							// so a fast flick cannot jump a piece far in one frame.
							dragStep = Mathf.Clamp(dragDelta.z, -0.35f, 0.35f);
							pos.z += dragStep;
							p.transform.localPosition = pos;
						} else if (_horizontalDragging) {
							dragStep = Mathf.Clamp(dragDelta.x, -0.4f, 0.4f);
							pos.x += dragStep;
							p.transform.localPosition = pos;
						}							
					}
				}
				// All pieces in the line get the same step, so the last value assigned is added
				// once.
				_dragDistance += dragStep;
				// Truncation gives 0 anywhere inside the first step in either direction. That 0 is
				// replaced by +10 or -10, so reversing across the start still counts as a change.
				// With _size 1: 0.5 gives 10, 1.2 gives 1 (click), and -0.3 gives -10 (click).
				int dragIndex = (int)(_dragDistance / _currentPiece._size);
				if (dragIndex == 0) {
					dragIndex = (int)Mathf.Sign(_dragDistance) * 10;
				}
				Debug.Log (_dragDistance);
				if (dragIndex != _dragIndex) {
					_dragIndex = dragIndex;
					Debug.Log (_dragIndex);
					// PlayClick does nothing while a click is already sounding, so quick
					// successive crossings do not stack.
					PlayClick();
				}
			}
		}		
	}

	public void randomiseBoard(int numberOfMoves) {
		// Scrambling is refused while pieces are still moving, because the raycasts would read
		// them mid-slide.
		if (AnyPieceMoving ())
			return;
		
		//make our model
		List<List<int>> numbers = new List<List<int>>();
		// The model starts solved: rows 1–5, 6–10 and 11–15.
		int counter = 1;
		for (int r = 0; r < 3; r++) {
			List<int> row = new List<int>();
			for (int c = 0; c < 5; c++) {
				row.Add (counter);
				counter++;
			}
			numbers.Add (row);
		}

		//make our changes to the model
		for (int i = 0; i < numberOfMoves; i++) {
			// Random.Range with ints excludes the maximum, so rows shift by -2..2 and columns by
			// -4..4.
			shiftRow(numbers[UnityEngine.Random.Range(0, 3)], UnityEngine.Random.Range(-2, 3));
			shiftColumn(numbers, UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(-4, 5));
		}

		//apply this to the board
		int modelRow = 0;
		int modelColumn = 0;
		// Board row 1 is the model's top row and column -2 its first entry, so model [0][0] lands
		// at (row 1, column -2).
		for (int r = 1; r >= -1; r--) {
			for (int c = -2; c <= 2; c++) {
				// The first piece in _pieces serves as the reference that all grid positions are
				// measured from.
				GetPieceAt(_pieces[0], r, c).SetNumber(numbers[modelRow][modelColumn]);
				modelColumn++;
			}
			modelRow++;
			modelColumn = 0;
		}
	}

	/// <summary>
	/// A negative amount rotates left and a positive one rotates right, by amount % 5. For
	/// [1,2,3,4,5]: -1 gives [2,3,4,5,1], and 1 gives [5,1,2,3,4]. Zero leaves the row unchanged.
	/// </summary>
	private void shiftRow(List<int> row, int amount) {
		if (amount < 0) {
			for (int i = 0; i < Mathf.Abs (amount % 5); i++) {
				int number = row[0];
				row.RemoveAt(0);
				row.Add(number);
			}
		} else if (amount > 0) {
			for (int i = 0; i < Mathf.Abs (amount % 5); i++) {
				int number = row[4];
				row.RemoveAt(4);
				row.Insert(0,number);
			}
		}
	}

	/// <summary>
	/// Rotates one column of the model by amount % 3, so 4 acts like 1 and -4 like -1. For the
	/// first column [1,6,11]: -1 gives [6,11,1], and 1 gives [11,1,6].
	/// </summary>
	private void shiftColumn(List<List<int>> numbers, int column, int amount) {
		List<int> columnNumbers = new List<int>();

		if (amount < 0) {
			//shift down
			for (int i = 0; i < Mathf.Abs (amount % 3); i++) {
				//copy all of our numbers from the number set
				if (columnNumbers.Count == 0) {
					for (int r = 0; r < 3; r++) {
						columnNumbers.Add (numbers[r][column]);				
					}
				}

				//shift them
				int number = columnNumbers[0];
				columnNumbers.RemoveAt(0);
				columnNumbers.Add(number);

				//copy them back to how we think they are
				for (int r = 0; r < 3; r++) {
					numbers[r][column] = columnNumbers[r];				
				}
			}
		} else if (amount > 0) {
			//shift up
			for (int i = 0; i < Mathf.Abs (amount % 3); i++) {
				//copy all of our numbers from the number set
				if (columnNumbers.Count == 0) {
					for (int r = 0; r < 3; r++) {
						columnNumbers.Add (numbers[r][column]);
					}
				}

				//shift them
				int number = columnNumbers[2];
				columnNumbers.RemoveAt(2);
				columnNumbers.Insert(0, number);

				//copy them back to how we think they are
				for (int r = 0; r < 3; r++) {
					numbers[r][column] = columnNumbers[r];				
				}
			}
		}
	}

	public void checkSolution() {
		if (AnyPieceMoving ())
			return;

		if (_pieces.Count <= 0)
			return;

		// Reads the board in the same order randomiseBoard writes it and expects 1 through 15. A
		// missed raycast returns 0, which never matches, so a gap fails the check.
		bool result = true;
		int counter = 1;
		for (int r = 1; r >= -1; r--) {
			for (int c = -2; c <= 2; c++) {
				if (GetNumberAt(_pieces[0], r, c) != counter) {
					result = false;
					break;
				}
				counter++;
			}
		}

		if (result) {
			victoryEffect.enableEmission = true;
			// Completion is queued with a 2-second delay.
			queueLevelComplete (2.0f);
		} else {
			victoryEffect.enableEmission = false;
		}
	}

	private void getColumn()
	{
		if (_currentPiece == null)
			return;

		_currentPieces.Clear ();

		//variegated raycasts
		for (int r = -4; r <= 4; r++) {
			Ray downRay = new Ray (_currentPiece.transform.TransformPoint (new Vector3 (0, 5, r * 2.95f)), Vector3.down);
			RaycastHit hit;
			if (Physics.Raycast (downRay, out hit, 6, ~frameLayer.value)) {
				Debug.DrawRay(downRay.origin, Vector3.down * 6.0f, Color.red, 1.0f);
				New1415Piece p = hit.collider.gameObject.GetComponent<New1415Piece> ();
				_currentPieces.Add(p);
			}
		}

		// The first hit, at the most negative offset, takes row 1's number and the fifth hit takes
		// row -1's. The extra pieces past each end of the column therefore show the opposite end's
		// number.
		_currentPieces[0].SetNumber(GetNumberAtRow(_currentPiece, 1));
		_currentPieces[4].SetNumber(GetNumberAtRow(_currentPiece, -1));
	}

	private void getRow()
	{
		if (_currentPiece == null)
			return;

		_currentPieces.Clear ();

		//variegated raycasts
		for (int r = -6; r < 6; r++) {
			Ray downRay = new Ray (_currentPiece.transform.TransformPoint (new Vector3 (r * 2.95f, 5, 0)), Vector3.down);
			RaycastHit hit;
			if (Physics.Raycast (downRay, out hit, 6, ~frameLayer.value)) {
				Debug.DrawRay(downRay.origin, Vector3.down * 6.0f, Color.red, 1.0f);
				New1415Piece p = hit.collider.gameObject.GetComponent<New1415Piece> ();
				_currentPieces.Add(p);
			}
		}

		_currentPieces[0].SetNumber(GetNumberAtColumn(_currentPiece, 2));
		_currentPieces[6].SetNumber(GetNumberAtColumn(_currentPiece, -2));
	}

	public int GetNumberAtRow(New1415Piece column, int row)
	{
		// Keeps the piece's own x and cancels its local z, so the ray reads the given row in the
		// same column. Returns 0 when nothing with a piece component is hit.
		Ray ray = new Ray (column.transform.TransformPoint (new Vector3 (0, 5, row * 2.95f - column.transform.localPosition.z)), Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 6, ~frameLayer.value)) {
			if(hit.collider.gameObject.GetComponent<New1415Piece>()) {
				return hit.collider.gameObject.GetComponent<New1415Piece>().GetNumber();
			} 
		}
		return 0;
	}

	public int GetNumberAtColumn(New1415Piece row, int column)
	{
		// Keeps the piece's own z and cancels its local x, so the ray reads the given column in
		// the same row. Returns 0 on a miss.
		Ray ray = new Ray (row.transform.TransformPoint (new Vector3 (column * 2.95f - row.transform.localPosition.x, 5, 0)), Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 6, ~frameLayer.value)) {
			if(hit.collider.gameObject.GetComponent<New1415Piece>()) {
				return hit.collider.gameObject.GetComponent<New1415Piece>().GetNumber();
			} 
		}
		return 0;
	}

	public int GetNumberAt(New1415Piece piece, int row, int column)
	{
		// Cancels both local offsets of the reference piece, so the ray lands at cell (column,
		// row) measured from the board origin.
		Ray ray = new Ray (piece.transform.TransformPoint (new Vector3 (column * 2.95f - piece.transform.localPosition.x, 5, row * 2.95f - piece.transform.localPosition.z)), Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 6, ~frameLayer.value)) {
			if(hit.collider.gameObject.GetComponent<New1415Piece>()) {
				return hit.collider.gameObject.GetComponent<New1415Piece>().GetNumber();
			} 
		}
		return 0;
	}

	private New1415Piece GetPieceAt(New1415Piece piece, int row, int column)
	{
		Ray ray = new Ray (piece.transform.TransformPoint (new Vector3 (column * 2.95f - piece.transform.localPosition.x, 5, row * 2.95f - piece.transform.localPosition.z)), Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 6, ~frameLayer.value)) {
			Debug.DrawRay(ray.origin, Vector3.down * 6.0f, Color.blue, 4.0f);
			if(hit.collider.gameObject.GetComponent<New1415Piece>()) {
				return hit.collider.gameObject.GetComponent<New1415Piece>();
			}
		}
		// Returns null when no piece sits at that cell.
		return null;
	}

	public bool AnyPieceMoving() {
		foreach (New1415Piece p in _pieces) {
			if(p.IsMoving())
				return true;
		}
		return false;
	}

	public bool IsPlayerDragging() {
		// Stays false between mouse down and the moment an axis is chosen, because pieces are
		// collected only then.
		if (_currentPieces == null || _currentPieces.Count == 0)
			return false;
		return true;
	}

	public void PlayClick() {
		if (audio && !audio.isPlaying) {
			audio.Play();
		}
	}
}
