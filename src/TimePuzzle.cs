/*
 * Runs a grid of clocks, three rows by five columns spaced 2.25 units apart, that must all read 0.
 * Clicking a button adds its amount to every clock its downward raycasts hit along its row or
 * column, then checks for a win. randomiseBoard scrambles a 3 by 5 table with random row and
 * column shifts and writes it into the clock found at each cell relative to the board origin. The
 * on-screen buttons rerun it with 12, 18 or 24 moves.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimePuzzle : PuzzleBase
{
	public ParticleSystem victoryEffect;
	public Texture2D easyBtn;
	public Texture2D mediumBtn;
	public Texture2D hardBtn;
	public LayerMask frameLayer;
	private bool _showGUI;
	private List<TimeClock> _clocks;
	private TimeButton _currentButton;
	private List<TimeClock> _currentClocks;
	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;
	
	public void onButtonMouseUp(TimeButton button)
	{
		// getColumn and getRow read _currentButton, so it must be set first. Both it and the clock
		// list are cleared once the move is done.
		_currentButton = button;
		
		// A button turned 0 or 180 degrees (to the nearest degree) drives a column, anything else
		// drives a row.
		if(Mathf.RoundToInt(_currentButton.transform.localEulerAngles.y) % 180 == 0)
		{
			getColumn();
		}
		else
		{
			getRow();
		}

		foreach(TimeClock clock in _currentClocks)
		{
			// The ray helpers add whatever collider they hit, so entries without a TimeClock are
			// null and are skipped here.
			if(clock)
			{
				// SetNumber reduces the sum mod 12, so 10 plus 5 stores 3.
				clock.SetNumber(clock.GetNumber() + _currentButton._amount);
			}
		}
		
		checkSolution();
		
		_currentButton = null;
		_currentClocks.Clear();
	}

	public void OnGUI()
	{
		if(_showGUI == true)
		{
			if(GUI.Button (new Rect (25, 135, 150, 75), easyBtn, string.Empty))
			{
				resetPuzzle();
				randomiseBoard(12);
			}
			
			if(GUI.Button (new Rect (25, 225, 150, 75), mediumBtn, string.Empty))
			{
				resetPuzzle();
				randomiseBoard(18);
			}
			
			if(GUI.Button (new Rect (25, 315, 150, 75), hardBtn, string.Empty))
			{
				resetPuzzle();
				randomiseBoard(24);
			}
		}
	}
	
	// Use this for initialization
	public void Start()
	{
		victoryEffect.enableEmission = false;
		
		// Clocks must be collected before randomiseBoard runs, because it uses the first clock as
		// its reference.
		_clocks = new List<TimeClock> (FindObjectsOfType (typeof(TimeClock)) as TimeClock[]);
		_currentClocks = new List<TimeClock> ();
		
		randomiseBoard (12);
		
		_dragPlane = new Plane (Vector3.up, Vector3.zero);
	}

	// Update is called once per frame
	public void Update()
	{
		// While a button is current, this tracks where the cursor meets the y = 0 plane and stores
		// that point in _lastDrag.
		if(_currentButton)
		{
			var ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			float distOnRay;
			var delta = Vector3.zero;
			if (_dragPlane.Raycast(ray, out distOnRay)) 
			{
				var newPoint = ray.origin + ray.direction * distOnRay;
				delta = newPoint - _lastDrag;
				_lastDrag = newPoint;
			}
		}
	}
	
	public void OnEnable()
	{
		_showGUI = true;
	}

	public void OnDisable()
	{
		_showGUI = false;
	}
	
	private void randomiseBoard(int numberOfMoves)
	{
		if (AnyPieceMoving())
			return;

		List<List<int>> numbers = new List<List<int>>();
		for(int i = 0; i < 3; i++)
		{
			List<int> tmp = new List<int>();
			for(int j = 0; j < 5; j++)
			{
				tmp.Add(0);
			}
			numbers.Add(tmp);
		}
		
		for(int i = 0; i < numberOfMoves; i++)
		{
			// Random.Range with ints excludes the maximum, so rows run 0 to 2, columns 0 to 4 and
			// amounts -11 to 11.
			shiftRow(numbers[UnityEngine.Random.Range(0, 3)], UnityEngine.Random.Range(-11, 12));
			shiftColumn(numbers, UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(-11, 12));
		}

		int modelRow = 0;
		int modelColumn = 0;
		// Table row 0 maps to grid row 1 at the top, and table column 0 maps to grid column -2.
		// Every one of the 15 cells must hold a clock, because GetPieceAt returns null otherwise.
		for(int i = 1; i >= -1; --i)
		{
			for(int j = -2; j <= 2; j++)
			{
				GetPieceAt(_clocks[0], i, j).SetNumber(numbers[modelRow][modelColumn]);
				modelColumn++;
			}
			modelRow++;
			modelColumn = 0;
		}
	}
	
	private void shiftRow(List<int> row, int amount)
	{
		for(int i = 0; i < row.Count; i++)
		{
			row[i] += amount;
			// C# % keeps the sign, so values stay within -11 to 11; for example, 5 plus -8 stays
			// -3.
			row[i] %= 12;
		}
	}
	
	private void shiftColumn(List<List<int>> numbers, int column, int amount)
	{
		for(int i = 0; i < 3; i++)
		{
			numbers[i][column] += amount;
			numbers[i][column] %= 12;
		}
	}
	
	public void checkSolution()
	{
		if (AnyPieceMoving())
			return;

		if(_clocks.Count <= 0)
		{
			return;
		}

		bool solved = true;
		int wantedNumber = 0;
		
		for(int i = 1; i >= -1; --i)
		{
			for(int j = -2; j <= 2; j++)
			{
				// An empty cell reads as 0.
				if(GetNumberAt(_clocks[0], i, j) != wantedNumber)
				{
					solved = false;
					// The break leaves just the inner loop, and solved stays false for the rest of
					// the outer loop.
					break;
				}
			}
		}

		if(solved)
		{
			queueLevelComplete(2.0f);
		}
		else
		{
			victoryEffect.enableEmission = false;
		}
	}
	
	private void getColumn()
	{
		if (_currentButton == null) return;
		_currentClocks.Clear();
		Vector3 pos = _currentButton.transform.localPosition;
		
		// Nine rays, each 6 units long, start 5 units above points 2.25 apart along the button's
		// local z (-9 to 9). They ignore the frame layer and collect each clock they hit.
		for (int i = -4; i <= 4; i++)
		{
			Vector3 rayVec = _currentButton.transform.TransformPoint(new Vector3(0, 5, i*2.25f));
			RaycastHit hit;
			if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
			{
				Debug.DrawRay (rayVec, Vector3.down * 6, Color.red, 1);
				TimeClock piec = hit.collider.gameObject.GetComponent<TimeClock>();
				_currentClocks.Add(piec);
			}
		}
	}
	
	private void getRow()
	{
		if (_currentButton == null) return;
		_currentClocks.Clear();
		Vector3 pos = _currentButton.transform.localPosition;
		
		// Twelve offsets from -6 to 5 span -13.5 to 11.25 along the button's local z axis, which
		// follows the row when the button is turned.
		for (int i = -6; i < 6; i++)
		{
			Vector3 rayVec = _currentButton.transform.TransformPoint(new Vector3(0, 5, i*2.25f));
			RaycastHit hit;
			if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
			{
				Debug.DrawRay (rayVec, Vector3.down * 6, Color.red, 1);
				TimeClock piec = hit.collider.gameObject.GetComponent<TimeClock>();
				_currentClocks.Add(piec);
			}
		}
	}
	
	public int GetNumberAtRow(TimeClock column, int row)
	{
		// Subtracting the clock's own local z places the target at row * 2.25 from the board
		// origin rather than from the clock, provided the clock is unrotated and unscaled. For
		// example, a clock at z 2.25 asked for row -1 is offset by -4.5 to reach -2.25. A miss
		// reads as 0.
		Vector3 rayVec =  column.transform.TransformPoint(new Vector3(0, 5, (row * 2.25f) - column.transform.localPosition.z));
		RaycastHit hit;
		if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
		{
			if (hit.collider.gameObject.GetComponent<TimeClock>())
			{
				return hit.collider.gameObject.GetComponent<TimeClock>().GetNumber();
			}
		}
		
		return 0;
	}
	
	public int GetNumberAtColumn(TimeClock row, int column)
	{
		Vector3 rayVec =  row.transform.TransformPoint(new Vector3(((column * 2.25f) - row.transform.localPosition.x), 5, 0));
		RaycastHit hit;
		if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
		{
			if (hit.collider.gameObject.GetComponent<TimeClock>())
			{
				return hit.collider.gameObject.GetComponent<TimeClock>().GetNumber();
			}
		}
		
		return 0;
	}
	
	public int GetNumberAt(TimeClock piece, int row, int column)
	{
		// Both axes use the same offset scheme, so any clock can serve as the reference for a
		// cell.
		Vector3 rayVec =  piece.transform.TransformPoint(new Vector3(((column * 2.25f) - piece.transform.localPosition.x), 5, (row * 2.25f) - piece.transform.localPosition.z));
		RaycastHit hit;
		if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
		{
			if (hit.collider.gameObject.GetComponent<TimeClock>())
			{
				return hit.collider.gameObject.GetComponent<TimeClock>().GetNumber();
			}
		}
		
		return 0;
	}
	
	private TimeClock GetPieceAt(TimeClock piece, int row, int column)
	{
		
		Vector3 rayVec =  piece.transform.TransformPoint(new Vector3(((column * 2.25f) - piece.transform.localPosition.x), 5, (row * 2.25f) - piece.transform.localPosition.z));
		RaycastHit hit;
		if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
		{
			Debug.DrawRay (rayVec, Vector3.down * 6, Color.blue, 4);
			if (hit.collider.gameObject.GetComponent<TimeClock>())
			{
				return hit.collider.gameObject.GetComponent<TimeClock>();
			}
		}
		
		// Returns null when no clock lies under the cell.
		return null;
	}
	
	/// <summary>
	/// randomiseBoard and checkSolution return without acting while this reports a moving clock.
	/// </summary>
	public bool AnyPieceMoving()
	{
		foreach (TimeClock piece in _clocks)
		{
			if (piece.IsMoving())
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool IsPlayerDragging()
	{
		// True while onButtonMouseUp holds the clocks for a move.
		return _currentClocks != null && _currentClocks.Count > 0;
	}
	
	private void resetPuzzle()
	{
		// Restores the GUI and stops the effect, and nothing more. The board itself is rewritten
		// by the randomiseBoard call that follows.
		_showGUI = true;
		victoryEffect.enableEmission = false;
	}
}
