/*
 * Moves one numbered tile of a sliding, wrapping grid run by the New1415Puzzle in the scene. The
 * puzzle drags the tile. Once StartMoving picks the nearest cell, Update eases the tile there
 * whenever the player is not dragging and then asks the puzzle to check the solution. A tile
 * pushed past an edge reappears on the opposite side and takes a new number from the puzzle.
 */
using UnityEngine;

public class New1415Piece : MonoBehaviour {
	public float _size = 2.95f;		// This is the size of a cell in meters
	private bool _moving;
	private New1415Puzzle _puzzle;
	private Vector3 _targetLocalPosition;
	private float _width = 4f;
	private float _height = 3f;
	
	
	// Use this for initialization
	void Start () {
		_targetLocalPosition = transform.localPosition;
		_puzzle = FindObjectOfType(typeof(New1415Puzzle)) as New1415Puzzle;
	}
	
	// Called when area clicked
	public void OnMouseDown() {
		// Presses are ignored while any tile is still settling.
		if(!_puzzle.AnyPieceMoving()) {
			_puzzle.onPieceMouseDown(this);
		}
	}
	
	// Called when mouse released
	public void OnMouseUp() {
		_puzzle.onPieceMouseUp(this);
	}
	
	public int GetNumber() {
		if(GetComponentInChildren<TextMesh>()) {
			return int.Parse(GetComponentInChildren<TextMesh>().text);
		}
		
		return 0;
	}
	
	public void SetNumber(int number) {
		if(GetComponentInChildren<TextMesh>()) {
			GetComponentInChildren<TextMesh>().text = number.ToString();
		}
	}	
	
	/// <summary>
	/// Each axis is rounded to the nearest 2.95 m cell: the cast truncates toward zero, and a
	/// neighbouring cell wins if it is closer. For x = 5.5, the cast gives 1 and the distances are
	/// 2.55, 0.4 and 5.5, so x becomes 2 and the target is 5.9. Cells past the edge wrap, so x
	/// stays in -3..3 and z stays in -2..2.
	/// </summary>
	public void StartMoving() {
		Vector3 temp = transform.localPosition;
		int x = (int)(transform.localPosition.x/2.95f);
		int z = (int)(transform.localPosition.z/2.95f);
		float a = Mathf.Abs(x*2.95f - temp.x);
		float b = Mathf.Abs((x+1)*2.95f - temp.x);
		float c = Mathf.Abs((x-1)*2.95f - temp.x);
		if(b < c && b < a) {
			x += 1;
		} else if (c < b && c < a) {
			x -= 1;
		}
		if(x >= _width) {
			x = (int)-(_width-1f);
		}  else if(x <= -_width) {
			x = (int)(_width-1f);
		}
		temp.x = x*2.95f;

		a = Mathf.Abs(z*2.95f - temp.z);
		b = Mathf.Abs((z+1)*2.95f - temp.z);
		c = Mathf.Abs((z-1)*2.95f - temp.z);

		if(b < c && b < a) {
			z += 1;
		} else if (c < b && c < a) {
			z -= 1;
		}
	
		if(z >= _height) {
			z = (int)-(_height-1f);
		} else if(z <= -_height) {
			z = (int)(_height-1f);
		}
		temp.z = z*2.95f;
		_targetLocalPosition = temp;
		_moving = true;
	}

	bool IsInsideFrame()
	{
		if(transform.localPosition.z <= (_height-1f)*_size) {
			if(transform.localPosition.z >= -(_height-1f)*_size) {
				if(transform.localPosition.x <= (_width-1f)*_size) {
					if(transform.localPosition.x >= -(_width-1f)*_size) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		
		float movement = 40 * Time.deltaTime;
		if(!_puzzle.IsPlayerDragging() && _moving) {
			if(IsInsideFrame()) {
				// Each frame closes a share of 20 × deltaTime of the remaining gap, so the tile
				// slows near its target. Outside the frame it jumps straight there.
				transform.localPosition = Vector3.Lerp(transform.localPosition, _targetLocalPosition, movement/2);
			}  else {
				transform.localPosition = _targetLocalPosition;
			}
			if ((transform.localPosition-_targetLocalPosition).magnitude < 0.05f) {
				_moving = false;
				transform.localPosition = _targetLocalPosition;
				_puzzle.checkSolution();
			}
		}

		Vector3 temp = new Vector3();
		temp = transform.localPosition;
		// With a width of 4, any x above 11.81 drops by 20.65 to the far side.
		if(temp.x > _width*_size + 0.01f) {
			temp.x -= (_width*2 - 1)*_size;
			SetNumber (_puzzle.GetNumberAtColumn(this, 2));
		}
		else if(temp.x < -_width*_size - 0.01f) {
			temp.x += (_width*2 - 1)*_size;
			SetNumber (_puzzle.GetNumberAtColumn(this, -2));
		}
		else if(temp.z > _height*_size + 0.01f) {
			temp.z -= (_height*2 - 1)*_size;
			SetNumber (_puzzle.GetNumberAtRow(this, 1));
		}
		else if(temp.z < -_height*_size - 0.01f) {
			temp.z += (_height*2 - 1)*_size;
			SetNumber (_puzzle.GetNumberAtRow(this, -1));
		}
		transform.localPosition = temp;
	}
	
	public bool IsMoving() {
		return _moving;
	}
}
