using System;
using UnityEngine;
using System.Collections.Generic;

public class UnicornPuzzle : PuzzleBase
{
	public ParticleSystem victoryEffect;
	public Texture2D easyBtn;
	public Texture2D mediumBtn;
	public Texture2D hardBtn;
	public LayerMask frameLayer;
	private bool _showGUI;
	private List<UnicornPiece> _pieces;
	private List<UnicornPiece> _currentPieces;
	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;
	private bool _playerDragging;
	private int _numberOfMoves;
	
	void OnGUI()
	{
		if(_showGUI == true)
		{
			if(GUI.Button (new Rect (25, 135, 150, 75), easyBtn, string.Empty))
			{
				resetPuzzle();
				// These only set the drag move budget; the board is not shuffled again.
				_numberOfMoves = 2;
			}

			if(GUI.Button (new Rect (25, 225, 150, 75), mediumBtn, string.Empty))
			{
				resetPuzzle();
				_numberOfMoves = 5;
			}

			if(GUI.Button (new Rect (25, 315, 150, 75), hardBtn, string.Empty))
			{
				resetPuzzle();
				_numberOfMoves = 10;
			}
		}
	}

	// Use this for initialization
	void Start()
	{
		victoryEffect.enableEmission = false;
		
		_pieces = new List<UnicornPiece>(FindObjectsOfType(typeof(UnicornPiece)) as UnicornPiece[]);
		_currentPieces = new List<UnicornPiece>();
		
		randomiseBoard(4);
		
		_dragPlane = new Plane(Vector3.up, Vector3.zero);
	}

	// Update is called once per frame
	void Update()
	{
		// Each frame a held drag spends one move; once the budget hits zero the drag ends and the
		// solve check runs.
		if(MouseButtonHeld() && _playerDragging)
		{
			if(_numberOfMoves == 0)
			{
				onPieceMouseUp(null);
				_currentPieces.Clear();
				_playerDragging = false;
				checkSolution();
				return;
			}

			_numberOfMoves--;

			var ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			float distOnRay;
			var delta = Vector3.zero;

			if (_dragPlane.Raycast(ray, out distOnRay)) 
			{
				var newPoint = ray.origin + ray.direction * distOnRay;
				
				delta = newPoint - _lastDrag;
				_lastDrag = newPoint;
			}

			int dragAmount = 0;
			int dragAmount2 = 0;
			
			// Within half a unit of the start depth the drag counts as horizontal, within half a
			// unit of the start x as vertical.
			if(_dragStart.z - 0.5f < _lastDrag.z && _dragStart.z + 0.5f > _lastDrag.z)
			{
				//horizontal
				dragAmount = (int)((_lastDrag.x - (_dragStart.x + 1.0f)) / 7.4f);
				dragAmount2 = (int)((_dragStart.x - (_lastDrag.x + 1.0f)) / 7.4f);

				if(dragAmount == 0 && dragAmount2 == 0)
				{
					return;
				}

				foreach(UnicornPiece piece in _currentPieces)
				{
					if(Mathf.Abs(dragAmount) > 0)
					{
						piece.transform.localPosition += new Vector3(7.4f * dragAmount, 0, 0);
						// Each step moves the whole grabbed line and mirrors every piece in it.
						piece.SetNumber(UnicornPiece.GetHorizontalInverse(piece._number));
					}
					else if(Mathf.Abs(dragAmount2) > 0)
					{
						piece.transform.localPosition -= new Vector3(7.4f * dragAmount2, 0, 0);
						piece.SetNumber(UnicornPiece.GetHorizontalInverse(piece._number));
					}
				}
			}
			else if(_dragStart.x - 0.5f < _lastDrag.x && _dragStart.x + 0.5f > _lastDrag.x)
			{
				//vertical
				dragAmount = (int)((_lastDrag.z - (_dragStart.z + 0.5f)) / 5.9f);
				dragAmount2 = (int)((_dragStart.z - (_lastDrag.z + 0.5f)) / 5.9f);
				
				if(dragAmount == 0 && dragAmount2 == 0)
				{
					return;
				}
				
				foreach(UnicornPiece piece in _currentPieces)
				{
					if(Mathf.Abs(dragAmount) > 0)
					{
						piece.transform.localPosition += new Vector3(0, 0, 5.9f * dragAmount);
						piece.SetNumber(UnicornPiece.GetVerticalInverse(piece._number));
					}
					else if(Mathf.Abs(dragAmount2) > 0)
					{
						piece.transform.localPosition -= new Vector3(0, 0, 5.9f * dragAmount2);
						piece.SetNumber(UnicornPiece.GetVerticalInverse(piece._number));
					}
				}
			}

			// Resets the start to screen coordinates while _lastDrag stays in world space, so
			// later frames compare across two spaces.
			_dragStart = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
		}
		else
		{
			_currentPieces.Clear();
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
	
	public void onPieceMouseDown(UnicornPiece piece)
	{
		_playerDragging = true;
		_lastDrag = _dragStart = Vector3.zero;

		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		float distOnRay;
		
		if (_dragPlane.Raycast(ray, out distOnRay)) 
		{
			_dragStart = ray.origin + ray.direction * distOnRay;
		}
		
		_lastDrag = _dragStart;

		getCursorRow(ray);
	}
	
	public void onPieceMouseUp(UnicornPiece piece)
	{
	}
	
	/// <summary>
	/// Starting codes come from the _clockTurns of child buttons named button24 down to button4,
	/// then random ±2 shifts are applied mod 9 and the result stored mod 4.
	/// </summary>
	private void randomiseBoard(int numberOfMoves)
	{
		if(AnyPieceMoving())
		{
			return;
		}
		
		List<List<int>> numbers = new List<List<int>>();
		for(int i = 0; i < 3; i++)
		{
			List<int> tmp = new List<int>();
			for(int j = 0; j < 9; j++)
			{
				// For row i and column j the name number is 36 − 12i − j; for example i=0, j=0
				// gives button24.
				tmp.Add(_pieces[0].transform.FindChild("button" + (12-j + (24-12*i)).ToString()).GetComponent<ButtonInPuzzle>()._clockTurns);
			}
			numbers.Add(tmp);
		}
		
		for(int i = 0; i < numberOfMoves; i++)
		{
			shiftRow(numbers[UnityEngine.Random.Range(0, 3)], UnityEngine.Random.Range(-2, 3));
			shiftColumn(numbers, UnityEngine.Random.Range(0, 9), UnityEngine.Random.Range(-2, 3));
		}
		
		int i2 = 0;
		int j2 = 0;
		for(int i = 1; i >= -1; --i)
		{
			for(int j = -4; j <= 4; j++)
			{
				// Grid is 3 rows (1, 0, -1) by 9 columns (-4..4); a missing piece throws here.
				GetPieceAt(_pieces[0], i, j).SetNumber(numbers[i2][j2] % 4);
				j2++;
			}
			i2++;
			j2 = 0;
		}
	}

	private void shiftRow(List<int> row, int amount)
	{
		for(int i = 0; i < row.Count; i++)
		{
			row[i] += amount;
			row[i] %= 9;
		}
	}
	
	private void shiftColumn(List<List<int>> numbers, int column, int amount)
	{
		for(int i = 0; i < 3; i++)
		{
			numbers[i][column] += amount;
			numbers[i][column] %= 9;
		}
	}
	
	/// <summary>
	/// Solved when all 27 pieces read code 3. The break only exits the inner loop, but solved stays
	/// false.
	/// </summary>
	public void checkSolution()
	{
		if(AnyPieceMoving())
		{
			return;
		}
		
		if(_pieces.Count <= 0)
		{
			return;
		}
		
		bool solved = true;
		for(int i = 1; i >= -1; --i)
		{
			for(int j = -4; j <= 4; j++)
			{
				if(GetNumberAt(_pieces[0], i, j) != 3)
				{
					solved = false;
					break;
				}
			}
		}
		
		if(solved)
		{
			queueLevelComplete();
		}
		else
		{
			victoryEffect.enableEmission = false;
		}
	}
	
	/// <summary>
	/// Grabs the hit piece, the pieces just above and below it, then walks its row both ways until
	/// a raycast misses or a piece repeats.
	/// </summary>
	private void getCursorRow(Ray ray)
	{
		_playerDragging = true;
		_currentPieces.Clear();

		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 50.0f, ~frameLayer)) 
		{
			Debug.DrawRay (ray.origin, ray.direction * 50, Color.red, 1);
			// A hit collider without UnicornPiece makes piec null and the next line throws.
			UnicornPiece piec = hit.collider.gameObject.GetComponent<UnicornPiece>();

			Vector3 pos = piec.transform.localPosition;
			
			UnicornPiece piece = GetPieceAt(piec, 1, 0);
			if (piece != null && !_currentPieces.Contains(piece))
			{
				_currentPieces.Add(piece);
			}
			
			piece = GetPieceAt(piec, -1, 0);
			if (piece != null && !_currentPieces.Contains(piece))
			{
				_currentPieces.Add(piece);
			}

			piece = GetPieceAt(piec, 0, 0);
			if (piece != null && !_currentPieces.Contains(piece))
			{
				_currentPieces.Add(piece);
			}

			// Integer cast truncates toward zero, so the walk limits are rough; the walk stops on
			// the first miss anyway.
			int width = (int)(piec.transform.localPosition.x / piec._width);

			for(int i = 1; width + i < 9; i++)
			{
				piece = GetPieceAt(piec, 0, i);
				if (piece != null && !_currentPieces.Contains(piece))
				{
					_currentPieces.Add(piece);
				}
				else
				{
					break;
				}
			}
			for(int i = 1; width - i > -9; i++)
			{
				piece = GetPieceAt(piec, 0, i * -1);
				if (piece != null && !_currentPieces.Contains(piece))
				{
					_currentPieces.Add(piece);
				}
				else
				{
					break;
				}
			}
		}
	}

	private void getCursorColumn(Ray ray)
	{
		_playerDragging = true;
		_currentPieces.Clear();
		
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 50.0f, ~frameLayer)) 
		{
			Debug.DrawRay (ray.origin, ray.direction * 50, Color.red, 1);
			UnicornPiece piec = hit.collider.gameObject.GetComponent<UnicornPiece>();
			
			Vector3 pos = piec.transform.localPosition;
			
			UnicornPiece piece = GetPieceAt(piec, 0, 1);
			if (piece != null && !_currentPieces.Contains(piece))
			{
				_currentPieces.Add(piece);
			}
			
			piece = GetPieceAt(piec, 0, -1);
			if (piece != null && !_currentPieces.Contains(piece))
			{
				_currentPieces.Add(piece);
			}

			piece = GetPieceAt(piec, 0, 0);
			if (piece != null && !_currentPieces.Contains(piece))
			{
				_currentPieces.Add(piece);
			}

			int height = (int)(piec.transform.localPosition.z / piec._height);
			
			for(int i = 1; height + i < 5; i++)
			{
				piece = GetPieceAt(piec, i, 0);
				if (piece != null && !_currentPieces.Contains(piece))
				{
					_currentPieces.Add(piece);
				}
				else
				{
					break;
				}
			}
			for(int i = 1; height - i > -5; i++)
			{
				piece = GetPieceAt(piec, i * -1, 0);
				if (piece != null && !_currentPieces.Contains(piece))
				{
					_currentPieces.Add(piece);
				}
				else
				{
					break;
				}
			}
		}
	}

	public int GetNumberAtRow(UnicornPiece column, int row)
	{
		Vector3 rayVec =  column.transform.TransformPoint(new Vector3(0, 5, (row * column._height) - column.transform.localPosition.z));
		RaycastHit hit;
		if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
		{
			if (hit.collider.gameObject.GetComponent<UnicornPiece>())
			{
				return hit.collider.gameObject.GetComponent<UnicornPiece>().GetNumber();
			}
		}

		return 0;
	}

	public int GetNumberAtColumn(UnicornPiece row, int column)
	{
		Vector3 rayVec =  row.transform.TransformPoint(new Vector3(((column * row._width) - row.transform.localPosition.x), 5, 0));
		RaycastHit hit;
		if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
		{
			if (hit.collider.gameObject.GetComponent<UnicornPiece>())
			{
				return hit.collider.gameObject.GetComponent<UnicornPiece>().GetNumber();
			}
		}
		
		return 0;
	}

	public int GetNumberAt(UnicornPiece piece, int row, int column)
	{
		Vector3 rayVec =  piece.transform.TransformPoint(new Vector3(((column * piece._width) - piece.transform.localPosition.x), 5, (row * piece._height) - piece.transform.localPosition.z));
		RaycastHit hit;
		// Unlike GetPieceAt this ray has no frameLayer mask; an empty cell reads as 0.
		if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f)) 
		{
			if (hit.collider.gameObject.GetComponent<UnicornPiece>())
			{
				return hit.collider.gameObject.GetComponent<UnicornPiece>().GetNumber();
			}
		}

		return 0;
	}
	
	private UnicornPiece GetPieceAt(UnicornPiece piece, int row, int column)
	{

		Vector3 rayVec =  piece.transform.TransformPoint(new Vector3(((column * piece._width) - piece.transform.localPosition.x), 5, (row * piece._height) - piece.transform.localPosition.z));
		RaycastHit hit;
		if (Physics.Raycast (rayVec, Vector3.down, out hit, 6.0f, ~frameLayer)) 
		{
			Debug.DrawRay (rayVec, Vector3.down * 6, Color.blue, 4);
			if (hit.collider.gameObject.GetComponent<UnicornPiece>())
			{
				return hit.collider.gameObject.GetComponent<UnicornPiece>();
			}
		}

		return null;
	}

	public bool AnyPieceMoving()
	{
		foreach (UnicornPiece piece in _pieces)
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
		return _currentPieces != null && _currentPieces.Count > 0;
	}

	private void resetPuzzle()
	{
		_playerDragging = false;
		_showGUI = true;
		victoryEffect.enableEmission = false;
	}
}
