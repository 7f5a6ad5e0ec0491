/*
 * A sliding tile on the unicorn board whose number, from 0 to 3, selects a mirror of its Unicorn
 * child through the signs of that child's x and z scale. Clicks go to the puzzle, which drags
 * whole rows or columns. StartMoving then picks the nearest grid slot, and Update eases the tile
 * there, plays its sound and asks the puzzle to check for a win. Update also wraps a tile that
 * leaves one edge to the opposite side and renumbers it as a mirror of the cell at the far edge.
 */
using UnityEngine;

public class UnicornPiece : MonoBehaviour
{
	public int _number;
	public float _height = 2.95f;
	public float _width = 4.5f;
	private bool _moving;
	private UnicornPuzzle _puzzle;
	private Vector3 _targetLocalPosition;
	private float _columns = 4.0f;
	private float _rows = 3.0f;
	
	// Use this for initialization
	void Start()
	{
		_targetLocalPosition = transform.localPosition;
		_puzzle = FindObjectOfType(typeof(UnicornPuzzle)) as UnicornPuzzle;
	}
	
	public void OnMouseDown()
	{
		if(!_puzzle.AnyPieceMoving())
		{
			_puzzle.onPieceMouseDown(this);
		}
	}
	
	public void OnMouseUp()
	{
		_puzzle.onPieceMouseUp(this);
	}

	public int GetNumber()
	{
		return _number;
	}

	/// <summary>
	/// Swaps numbers whose Unicorn scale differs only in the sign of x (0 and 2, 1 and 3), and
	/// returns any other number unchanged.
	/// </summary>
	public static int GetHorizontalInverse(int number)
	{
		switch(number)
		{
		case 0:
			return 2;
		case 1:
			return 3;
		case 2:
			return 0;
		case 3:
			return 1;
		default:
			return number;
		}
	}
	
	/// <summary>
	/// Swaps numbers whose Unicorn scale differs only in the sign of z (0 and 1, 2 and 3).
	/// </summary>
	public static int GetVerticalInverse(int number)
	{
		switch(number)
		{
		case 0:
			return 1;
		case 1:
			return 0;
		case 2:
			return 3;
		case 3:
			return 2;
		default:
			return number;
		}
	}

	public void SetNumber(int number)
	{
		if(GetComponentInChildren<TextMesh>())
		{
			GetComponentInChildren<TextMesh>().text = number.ToString();
		}
		
		_number = number;

		GameObject arrow = transform.FindChild("Unicorn").gameObject;
		if(arrow)
		{
			Vector3 scale = arrow.transform.localScale;

			// 0 is +x +z, 1 is +x -z, 2 is -x +z and 3 is -x -z, and other numbers leave the scale
			// as it is.
			switch(_number)
			{
			case 0:
				if(scale.x < 0)
				{
					scale.x *= -1.0f;
				}
				if(scale.z < 0)
				{
					scale.z *= -1.0f;
				}

				break;
			case 1:
				if(scale.x < 0)
				{
					scale.x *= -1.0f;
				}
				
				if(scale.z > 0)
				{
					scale.z *= -1.0f;
				}

				break;
			case 2:
				if(scale.x > 0)
				{
					scale.x *= -1.0f;
				}
				if(scale.z < 0)
				{
					scale.z *= -1.0f;
				}

				break;
			case 3:
				if(scale.x > 0)
				{
					scale.x *= -1.0f;
				}
				if(scale.z > 0)
				{
					scale.z *= -1.0f;
				}

				break;
			default:
				break;
			}

			arrow.transform.localScale = scale;
		}
	}
	
	public void StartMoving()
	{
		Vector3 targetPosition = transform.localPosition;
		// The casts truncate toward zero, so column and row start from the slot nearer the centre.
		int column = (int)(transform.localPosition.x / _width);
		int row = (int)(transform.localPosition.z / _height);
		
		float distanceFromCentre = Mathf.Abs((column * _width) - targetPosition.x);
		float otherSideOfCentre = Mathf.Abs((column + 1) * _width - targetPosition.x);
		float otherOtherSideOfCentre = Mathf.Abs((column - 1) * _width - targetPosition.x);

		// The column moves to whichever neighbour is closer, without comparing against the current
		// column. For example, x 2.25 gives column 0 with neighbour 1 at 2.25 away and neighbour
		// -1 at 6.75 away, so the column becomes 1.
		if(otherSideOfCentre < otherOtherSideOfCentre)
		{
			column++;
		}
		else if(otherOtherSideOfCentre < otherSideOfCentre)
		{
			column--;
		}

		// Columns past ±3 wrap to the opposite end.
		if(column >= _columns)
		{
			column = (int)(-(_columns - 1));
		}
		else if(column <= -_columns)
		{
			column = (int)(_columns - 1);
		}
		
		targetPosition.x = column * _width;
		
		// Non-zero columns are pulled half a width toward the centre, so column 1 targets 2.25 and
		// column 3 targets 11.25.
		if(column < 0)
		{
			targetPosition.x += _width / 2.0f;
		}
		else if(column > 0)
		{
			targetPosition.x -= _width / 2.0f;
		}
		

		distanceFromCentre = Mathf.Abs((row * _height) - targetPosition.z);
		otherSideOfCentre = Mathf.Abs((row + 1) * _height - targetPosition.z);
		otherOtherSideOfCentre = Mathf.Abs((row - 1) * _height - targetPosition.z);

		// Unlike columns, rows change only when a neighbour is closer than the current row centre.
		if(otherSideOfCentre < otherOtherSideOfCentre && otherSideOfCentre < distanceFromCentre)
		{
			row++;
		}
		else if(otherOtherSideOfCentre < otherSideOfCentre && otherOtherSideOfCentre < distanceFromCentre)
		{
			row--;
		}
		
		if(row >= _rows)
		{
			row = (int)(-(_rows - 1));
		}
		else if(row <= -_rows)
		{
			row = (int)(_rows - 1);
		}
		
		targetPosition.z = row * _height;
		
		_targetLocalPosition = targetPosition;
		_moving = true;
	}
	
	private bool IsInsideFrame()
	{
		if(transform.localPosition.z <= (_rows - 1.0f) * _height)
		{
			if(transform.localPosition.z >= -(_rows - 1.0f) * _height)
			{
				if(transform.localPosition.x <= (_columns - 1.0f) * _width)
				{
					if(transform.localPosition.x >= -(_columns - 1.0f) * _width)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}

	// Update is called once per frame
	void Update()
	{
		float delta = 40.0f * Time.deltaTime;

		// Easing waits while the puzzle is dragging a row or column.
		if(_puzzle && !_puzzle.IsPlayerDragging())
		{
			if(_moving)
			{
				if(IsInsideFrame())
				{
					// Eases by 20 * deltaTime per frame, about a third of the gap at 60 fps, and
					// jumps straight to the target when the tile is outside the frame.
					transform.localPosition = Vector3.Lerp(transform.localPosition, _targetLocalPosition, delta / 2.0f);
				}
				else
				{
					transform.localPosition = _targetLocalPosition;
				}

				// Within 0.05 of the target the tile settles, plays its sound and asks the puzzle
				// to check, and the puzzle itself waits until no tile is moving.
				if((transform.localPosition - _targetLocalPosition).magnitude < 0.05f)
				{
					if(audio)
					{
						audio.Play();
					}

					_moving = false;
					transform.localPosition = _targetLocalPosition;

					if(_puzzle)
					{
						_puzzle.checkSolution();
					}
				}
			}
		}

		//teleporter!!!
		Vector3 position = new Vector3();
		position = transform.localPosition;

		// With the defaults the edges are at x ±15.76 and z ±8.86. Crossing one moves the tile 27
		// horizontally or 14.75 vertically and gives it the mirror of the number at the far edge,
		// so x 15.8 becomes -11.2.
		if(position.x > (_columns * _width) - (_width / 2.0f) + 0.01f)
		{
			position.x -= (_columns + 2) * _width;
			SetNumber(GetHorizontalInverse(_puzzle.GetNumberAtColumn(this, 2)));
		}
		else if(position.x < (-_columns * _width) + (_width / 2.0f) - 0.01f)
		{
			position.x += (_columns + 2)* _width;
			SetNumber(GetHorizontalInverse(_puzzle.GetNumberAtColumn(this, -2)));
		}
		else if(position.z > (_rows * _height) + 0.01f)
		{
			position.z -= ((_rows * 2.0f) - 1) * _height;
			SetNumber(GetVerticalInverse(_puzzle.GetNumberAtRow(this, 1)));
		}
		else if(position.z < (-_rows * _height) - 0.01f)
		{
			position.z += ((_rows * 2.0f) - 1) * _height;
			SetNumber(GetVerticalInverse(_puzzle.GetNumberAtRow(this, -1)));
		}
		transform.localPosition = position;
	}
	
	public bool IsMoving()
	{
		return _moving;
	}
}
