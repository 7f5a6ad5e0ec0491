/*
 * Runs the unicorn sliding puzzle. Pressing a tile records the cursor's point on the y = 0 plane,
 * and once the cursor has moved far enough Update chooses a horizontal or vertical drag. It then
 * gathers that row or column of tiles by raycasts and slides them with the cursor, and releasing
 * tells each gathered tile to snap to a slot. randomiseBoard scrambles a 3 by 4 board using the
 * same mirrored wrap as dragging. The board is solved when every cell reads 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnicornPuzzle : PuzzleBase {
	
	public LayerMask frameLayer; 
	public GameObject rightFrame;
	public GameObject bottomFrame;
	public SelectDifficulty _selectDifficulty;

	private List<UnicornPiece> _pieces;
	private UnicornPiece _currentPiece; 

	private List<UnicornPiece> _currentPieces; 
	private bool _verticalDragging;
	private bool _horizontalDragging;

	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;

	/// <summary>
	/// Awake runs before any Start, so SelectDifficulty has its puzzle reference from its first
	/// frame.
	/// </summary>
	public void Awake () 
	{
		if(_selectDifficulty)
		{
			_selectDifficulty._puzzle = this;
		}
	}

	public void onPieceMouseDown(UnicornPiece piece)
	{
		if(_selectDifficulty != null && _selectDifficulty.PuzzleTimer() <= 0)
		{
			return;
		}

		Ray ray = Camera.main.ScreenPointToRay ( new Vector3(Input.mousePosition.x, Input.mousePosition.y,0 ));
		float dis; 
		Vector3 coords = new Vector3();

		// If the ray misses the plane, the drag start falls back to the origin.
		if (_dragPlane.Raycast (ray, out dis)) {
			coords = ray.origin + (ray.direction * dis);
		}
		_dragStart = coords;
		_currentPiece = piece;
	}

	public void onPieceMouseUp(UnicornPiece piece)
	{
		// Releases are ignored just when the timer has run out and no press is in progress.
		if(_selectDifficulty != null && _selectDifficulty.PuzzleTimer() <= 0 && _currentPiece == null)
		{
			return;
		}

		foreach(UnicornPiece temp in _currentPieces)
		{
			temp.StartMoving();
		}

		_verticalDragging = false; 
		_horizontalDragging = false; 
		_currentPiece = null; 
		// Emptying the list ends IsPlayerDragging, which lets the tiles ease to the slots chosen
		// by StartMoving.
		_currentPieces.Clear (); 
	}

	public void Start()
	{
		_pieces = new List<UnicornPiece>( FindObjectsOfType(typeof(UnicornPiece)) as UnicornPiece[]); 
		_currentPieces = new List<UnicornPiece>(); 
		_dragPlane = new Plane (Vector3.up, Vector3.zero); 
	}

	public void Update () 
	{
		// set the dragging bool to true if we find a piece to drag 
		if(_currentPiece){
			
			Ray ray = Camera.main.ScreenPointToRay ( new Vector3(Input.mousePosition.x, Input.mousePosition.y,0 ));
			float dis; 
			Vector3 dif = Vector3.zero;
			
			if (_dragPlane.Raycast (ray, out dis)) {
				Vector3 coords = ray.origin + (ray.direction * dis);
				dif = coords - _lastDrag;
				_lastDrag = coords; 
			}

			// Don't bother running through this if we've already got the pieces involved 
			if(_currentPieces.Count == 0 && !_verticalDragging && !_horizontalDragging)
			{
				// Measured from the press point. Below 0.15 on both axes nothing is chosen, and an
				// exact tie between the axes waits for a later frame. For example, a move of 0.3
				// in x and 0.1 in z starts a horizontal drag.
				Vector3 trueDif = _lastDrag - _dragStart;
				float xdif = Mathf.Abs(trueDif.x); 
				float ydif = Mathf.Abs(trueDif.z); 
				
				// Only drag if the cursor has left the piece for some reason 
				if(xdif > 0.15f || ydif > 0.15f)
				{
					
					if(xdif > ydif) 
					{
						_horizontalDragging = true; 
						getRow ();
					}
					else if(ydif > xdif)
					{
						_verticalDragging = true; 
						getColumn ();
					}
				}
			}
			else 
			{
				// Do the dragging once we know what _pieces we're dealing with
				foreach(UnicornPiece piece in _currentPieces)
				{
					if(piece != null)
					{
						Vector3 newPos = piece.transform.localPosition; 
							if(_verticalDragging)
							{
								// Per-frame steps are clamped to 0.35 in z and 0.4 in x, so a fast
								// cursor moves the tiles by at most that much each frame.
								newPos.z += (Mathf.Clamp (dif.z, -0.35f, 0.35f));
								piece.transform.localPosition = newPos;
							}
							else if(_horizontalDragging)
							{
								newPos.x += (Mathf.Clamp (dif.x, -0.4f, 0.4f));
								piece.transform.localPosition = newPos;
							}
						}
					}
			}
			}
	}

	/// <summary>
	/// Counts distinct values across the 12 cells. The mirror maps keep numbers within 0 to 3, so a
	/// count of 4 means every number appears, and a board holding just 0s and 2s is rejected.
	/// </summary>
	private bool IsValidBoard(List<List<int>> numbers)
	{
		List<int> uniqueDecimalNumbers = new List<int>(); 
		for(int x = 0; x < 3; x++)
		{
			for(int y = 0; y < 4; y++)
			{
				if(!uniqueDecimalNumbers.Contains(numbers[x][y]))
				{
					uniqueDecimalNumbers.Add (numbers[x][y]); 
				}
			}
		}
		
		if(uniqueDecimalNumbers.Count == 4)
		{
			return true; 
		}
		return false; 
		
	}
	public void randomiseBoard(int numberOfMoves)
	{
		// Disable randomise in the middle of another randomisation :D
		if(AnyPieceMoving ()) return; 

		// Zero moves would leave the board all 0, which IsValidBoard would reject forever, so the
		// retry loop below could not end.
		if(numberOfMoves == 0) return; 

		// the goal of this board is to build the complement to the original one, 
		// then just load those numbers into the _pieces 
		List<List<int>> _boardNumbers = new List<List<int>>(); 

		// Instantiate the lists 
		for(int rowIndex = 0; rowIndex < 3; rowIndex++)
		{
			List<int> tempArray = new List<int>(); 
			for(int columnIndex = 0; columnIndex < 4; columnIndex++)
			{
				tempArray.Add(0); 
			}
			_boardNumbers.Add (tempArray); 
		}

		do
		{
			// do the shuffling 
			for(int i = 0; i < numberOfMoves; i++)
			{
				// Row shifts run -2 to 2 and column shifts -3 to 3, because Random.Range with ints
				// excludes the maximum.
				shiftRow(_boardNumbers[UnityEngine.Random.Range (0, 3)], UnityEngine.Random.Range(-2,3)); 
				shiftColumn(_boardNumbers, UnityEngine.Random.Range(0,4), UnityEngine.Random.Range(-3,4)); 
			}
		}while(IsValidBoard(_boardNumbers) == false);

		// finally set the numbers for the board to respond to 
		int row = 0; 
		int column = 0;
		// Grid rows 1 to -1 map to table rows 0 to 2, and grid columns -2, -1, 1, 2 map to table
		// columns 0 to 3. Each of the 12 cells must hold a tile, because GetPieceAt returns null
		// otherwise.
		for(int y = 1; y >= -1; y--)
		{
			for(int x = -2; x <= 2; x++)
			{
				if(x != 0) // skip the middle x value 
				{
					GetPieceAt(_pieces[0], y,x).SetNumber(_boardNumbers[row][column]);
					column = column + 1; 
				}
			}
			row = row + 1; 
			column = 0;
		}
	}

	private void shiftRow(List<int> row, int amount)
	{
		// Rotates the four cells, and each value that wraps off one end comes back horizontally
		// mirrored. For example, [0, 1, 2, 3] shifted by -1 becomes [1, 2, 3, 2].
		if(amount < 0)
		{
			for(int i = 0; i < Mathf.Abs(amount); i++)
			{
				// remove first item 
				int swapNumber = row[0]; 
				row.RemoveAt(0); 
				row.Add(UnicornPiece.GetHorizontalInverse(swapNumber));
			}
		}
		else if(amount > 0)
		{
			for(int i = 0; i < Mathf.Abs(amount); i++)
			{
				int swapNumber = row[3]; 
				row.RemoveAt(3); 
				row.Insert(0, UnicornPiece.GetHorizontalInverse(swapNumber));
			}
		}
		
	}

	private void shiftColumn(List<List<int>> numbers, int column, int amount)
	{
		List<int> tempColumn = new List<int>(); 
		if(amount < 0)
		{
			
			for(int i = 0; i < Mathf.Abs(amount); i++)
			{
				// The column is copied once, rotated one step per iteration with the wrapped value
				// vertically mirrored, and written back after each step. For example, [0, 0, 1]
				// shifted by +1 becomes [0, 0, 0].
				if(tempColumn.Count == 0)
				{
					for(int k = 0; k < 3; k++)
					{
						tempColumn.Add(numbers[k][column]); 
					}
				}
				
				int swapNumber = tempColumn[0]; 
				tempColumn.RemoveAt(0); 
				tempColumn.Add(UnicornPiece.GetVerticalInverse(swapNumber)); 
				
				for(int j = 0; j < 3; j++)
				{
					numbers[j][column] = tempColumn[j]; 
				}
			}
		}
		else if(amount > 0)
		{
			for(int i = 0; i < Mathf.Abs(amount); i++)
			{
				if(tempColumn.Count == 0)
				{
					for(int k = 0; k < 3; k++)
					{
						tempColumn.Add(numbers[k][column]); 
					}
				}
				
				int swapNumber = tempColumn[2]; 
				tempColumn.RemoveAt(2); 
				tempColumn.Insert(0, UnicornPiece.GetVerticalInverse(swapNumber)); 
				
				for(int j = 0; j < 3; j++)
				{
					numbers[j][column] = tempColumn[j]; 
				}
			}
		}
		
	}
	public void checkSolution()
	{
		// don't finish until we're finished moving 
		if(AnyPieceMoving ()) return;
		if(_pieces.Count <= 0) return; 

		bool solved = true; 
		for(int y = 1; y >= -1; y--)
		{
			for(int x = -2; x <= 2; x++)
			{
				if(x != 0) // skip the middle x value 
				{
					// The break leaves just the inner loop, and solved stays false.
					if(GetNumberAt(_pieces[0], y,x) != 0) 
					{
						solved = false; 
						break;
					}
				}
			}
		}

		if(solved)
		{
			queueLevelComplete(2.0f); 
		}
	}

	private void getColumn()
	{
		if(_currentPiece == null) return; 
		_currentPieces.Clear (); 
		// Nine rays, each 6 units long, start 5 units above points one tile height apart along the
		// pressed tile's local z and collect tiles from negative to positive z. The indexing below
		// needs at least five hits.
		for(int tileY = -4; tileY <= 4; tileY++)
		{
			Vector3 rayPos = _currentPiece.transform.TransformPoint(new Vector3(0, 5, tileY*_currentPiece._height)); 
			RaycastHit hit;
			if (Physics.Raycast (rayPos, Vector3.down, out hit, 6.0f, ~frameLayer))
			{
				Debug.DrawRay (rayPos, Vector3.down * 6.0f, Color.red, 1.0f);
				UnicornPiece piece = hit.collider.gameObject.GetComponent<UnicornPiece>();
				_currentPieces.Add (piece);
			}
		} 

		// The first and last tiles hit take the vertical mirror of the visible cell at the
		// opposite end, so a tile sliding in shows the wrapped copy of the one leaving.
		_currentPieces[0].SetNumber(UnicornPiece.GetVerticalInverse(GetNumberAtRow (_currentPiece, 1))); 
		_currentPieces[4].SetNumber(UnicornPiece.GetVerticalInverse(GetNumberAtRow (_currentPiece, -1))); 
	}

	private void getRow()
	{
		if(_currentPiece == null) return; 
		_currentPieces.Clear (); 
		// Twelve rays one tile width apart along local x, from -6 to 5 widths, collect the row
		// from negative to positive x. The indexing below needs at least six hits.
		for(int tileX = -6; tileX < 6; tileX++)
		{
			Vector3 rayPos = _currentPiece.transform.TransformPoint(new Vector3(tileX*_currentPiece._width, 5, 0)); 
			RaycastHit hit;
			if (Physics.Raycast (rayPos, Vector3.down, out hit, 6.0f, ~frameLayer))
			{
				Debug.DrawRay (rayPos, Vector3.down * 6.0f, Color.red, 1.0f);
				UnicornPiece piece = hit.collider.gameObject.GetComponent<UnicornPiece>();
				_currentPieces.Add (piece);
			}
		} 

		// Likewise, the first and last tiles take the horizontal mirror of the cell at the
		// opposite edge, read at columns 2 and -2.
		_currentPieces[0].SetNumber(UnicornPiece.GetHorizontalInverse(GetNumberAtColumn (_currentPiece, 2))); 
		_currentPieces[5].SetNumber(UnicornPiece.GetHorizontalInverse(GetNumberAtColumn (_currentPiece, -2))); 
	}

	public int GetNumberAtRow(UnicornPiece column, int row)
	{
		// Rows are 2.95 apart, and subtracting the pressed tile's own local z lands the ray at row
		// * 2.95 from the board origin. A miss reads as 0.
		Vector3 rayPos = column.transform.TransformPoint(
			new Vector3(0, 5, (row*2.95f) - column.transform.localPosition.z));

		RaycastHit hit;
		if (Physics.Raycast (rayPos, Vector3.down, out hit, 6.0f, ~frameLayer))
		{
			if(hit.collider.gameObject.GetComponent<UnicornPiece>())
			{
				return hit.collider.gameObject.GetComponent<UnicornPiece>().GetNumber();
			}
		}
		return 0; 
		
	}

	public int GetNumberAtColumn(UnicornPiece row, int column)
	{
		// need something extra if the left or right column 
		float SIZE = 0f; 
		// Slot centres sit half a tile inside column * 4.5, so column 2 aims at 9 - 2.25 = 6.75
		// and column -2 at -6.75, while column 0 gets no shift.
		if(column < 0)
		{
			SIZE = 2.25f; 
		}
		else if(column > 0)
		{
			SIZE = -2.25f; 
		}
		Vector3 rayPos = row.transform.TransformPoint(
			new Vector3((column*4.5f)-row.transform.localPosition.x + (SIZE), 5, 0));

		RaycastHit hit;
		if (Physics.Raycast (rayPos, Vector3.down, out hit, 6.0f, ~frameLayer))
		{
			if(hit.collider.gameObject.GetComponent<UnicornPiece>())
			{
				return hit.collider.gameObject.GetComponent<UnicornPiece>().GetNumber();
			}
		}
		return 0; 
		
	}

	public int GetNumberAt(UnicornPiece piece, int row, int column)
	{
		// need something extra if the left or right column 
		float SIZE = 0f; 
		if(column < 0)
		{
			SIZE = 2.25f; 
		}
		else if(column > 0)
		{
			SIZE = -2.25f; 
		}
		// Combines both offsets, so any tile can serve as the reference for a cell.
		Vector3 rayPos = piece.transform.TransformPoint(
			new Vector3((column*4.5f)-piece.transform.localPosition.x + (SIZE), 5, (row*2.95f) - piece.transform.localPosition.z));

		RaycastHit hit;
		if (Physics.Raycast (rayPos, Vector3.down, out hit, 6.0f, ~frameLayer))
		{
			Debug.DrawRay (rayPos, Vector3.down * 6.0f, Color.yellow, 2.0f);
			if(hit.collider.gameObject.GetComponent<UnicornPiece>())
			{
				return hit.collider.gameObject.GetComponent<UnicornPiece>().GetNumber();
			}
		}
		return 0; 
		
	}

	private UnicornPiece GetPieceAt(UnicornPiece piece, int row, int column)
	{
		// need something extra if the left or right column 
		float SIZE = 0f; 
		if(column < 0)
		{
			SIZE = 2.25f; 
		}
		else if(column > 0)
		{
			SIZE = -2.25f; 
		}
		Vector3 rayPos = piece.transform.TransformPoint(
			new Vector3((column*4.5f)-piece.transform.localPosition.x + (SIZE), 5, (row*2.95f) - piece.transform.localPosition.z));

		RaycastHit hit;
		if (Physics.Raycast (rayPos, Vector3.down, out hit, 6.0f, ~frameLayer))
		{
			Debug.DrawRay (rayPos, Vector3.down * 6.0f, Color.blue, 4.0f);
			if(hit.collider.gameObject.GetComponent<UnicornPiece>())
			{
				return hit.collider.gameObject.GetComponent<UnicornPiece>();
			}
		}
		// Returns null when no tile lies under the cell.
		return null; 
		
	}

	public bool AnyPieceMoving()
	{
		foreach(UnicornPiece piece in _pieces)
		{
			if(piece.IsMoving())
			{
				return true; 
			}
		}
		return false; 
	}

    public bool IsPlayerDragging()
    {
        // Tiles pause their easing while this is true.
        return (_currentPieces != null && _currentPieces.Count > 0);
    }
}
