/*
 * Runs a puzzle of three circles of pieces that the player turns by dragging around a circle's
 * centre. A press picks a centre and gathers the pieces within its radius, and Update turns them
 * with the drag. On release the angle becomes a target that Update eases off, which lands the
 * circle on a 60-degree step. When the easing ends, checkSolution compares every piece with its
 * start position. randomiseBoard scrambles the board in 60-degree turns.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrimaryColourPuzzleSolver : PuzzleBase
{
	public SelectDifficulty _selectDifficulty;

    private static int _numberOfCircles = 3;

	private List<PrimaryColourPiece> _pieces;
	private List<PrimaryColourPiece> _currentPieces;
	private List<Vector3> _originalPositions;
	private List<Quaternion> _originalRotations;
	/// <summary>
	/// _numberOfCircles is static so this initializer can use it; Start fills the array with the
	/// centres of the RotationAxis objects.
	/// </summary>
	private Vector3[] _rotationAxis = new Vector3[_numberOfCircles];
    private Vector3 _currentAxis;

	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;

	private float _currentAngle;
	/// <summary>
	/// The rotation still to be undone to reach a 60-degree step. Update applies its negation bit
	/// by bit, and while it is nonzero new presses are rejected.
	/// </summary>
	private float _targetAngle;
	/// <summary>
	/// Set by an accepted press and cleared on release; drag rotation and release snapping both
	/// need it.
	/// </summary>
	private bool _validClick;

	public void Awake()
	{
		if (_selectDifficulty)
		{
			_selectDifficulty._puzzle = this;
		}
	}

	public void onPieceMouseDown(PrimaryColourPiece piece)
	{
		// Once the difficulty selector's timer has run out, input is ignored.
		if (_selectDifficulty != null && _selectDifficulty.PuzzleTimer() <= 0)
		{
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		Vector3 dragPoint = new Vector3();
		float enter;
		// Projects the cursor onto the z=0 plane; if the ray misses, dragPoint stays at the
		// origin.
		if (_dragPlane.Raycast(ray, out enter))
		{
			dragPoint = ray.origin + ray.direction * enter;
		}

		Vector3 pickedAxis = new Vector3();
		float maxDistance = 0f;

		for (int i = 0; i < _numberOfCircles; i++)
		{
			Vector3 diferenceVector = dragPoint - _rotationAxis[i];
			float distance = diferenceVector.magnitude;
			// Among centres closer than 1 unit, the farthest wins because of >=. For example,
			// distances 0.4 and 0.7 pick the 0.7 centre.
			if (distance < 1f && distance >= maxDistance)
			{
				pickedAxis = _rotationAxis[i];
				maxDistance = distance;
			}
		}

		// maxDistance stays 0 when no centre is close enough, which rejects the click.
		if (_targetAngle != 0f || maxDistance == 0f)
		{
			return;
		}

		_lastDrag = _dragStart = dragPoint;
		_currentAxis = pickedAxis;
		_validClick = true;

		getPiecesAroundPosition(_currentAxis);
	}

	public void onPieceMouseUp(PrimaryColourPiece piece)
	{
		if (_selectDifficulty != null && _selectDifficulty.PuzzleTimer() <= 0)
		{
			return;
		}
		if (!_validClick)
		{
			return;
		}

		// C# % keeps the sign. At 40 degrees the target is -20 and the circle turns on to 60. At
		// 20 the target is 20 and it turns back to 0. At -40 the target is 20 and it ends at -60.
		float relativeAngle = (_currentAngle % 60);
		float biggerRelativeAngle = -(60 - _currentAngle % 60);

		if (relativeAngle > 0)
		{
			if (relativeAngle > 30)
			{
				_targetAngle = biggerRelativeAngle;
			}
			else 
			{
				_targetAngle = relativeAngle;
			}
		}
		else
		{
			if (relativeAngle > -30)
			{
				_targetAngle = relativeAngle;
			}
			else
			{
				_targetAngle = (relativeAngle + 60) % 60;
			}
		}
		_validClick = false;
	}

	public void Start()
	{
		_pieces = new List<PrimaryColourPiece>(FindObjectsOfType(typeof(PrimaryColourPiece)) as PrimaryColourPiece[]);
		_currentPieces = new List<PrimaryColourPiece>();
		_originalPositions = new List<Vector3>(_pieces.Count);
		_originalRotations = new List<Quaternion>(_pieces.Count);
		for (int i = 0; i < _pieces.Count; i++)
		{
			_originalPositions.Add(_pieces[i].transform.position);
			_originalRotations.Add(_pieces[i].transform.rotation);
		}
		for (int i = 0; i < _numberOfCircles; i++)
		{
			_rotationAxis[i] = GameObject.Find("RotationAxis" + i).transform.position;
		}
		_dragPlane = new Plane(-Vector3.forward, Vector3.zero);
	}
	
	public void Update()
	{
		if (_targetAngle != 0f)
		{
			// Each frame removes a fraction (30 × deltaTime) of what remains. When less than 0.05
			// degrees would be left, it takes the whole rest, so the target reaches exactly zero.
			float frame = -_targetAngle * Time.deltaTime * 30f;
			if (Mathf.Abs(_targetAngle + frame) < 0.05f)
			{
				frame = -_targetAngle;
			}
			rotateCurrentPieces(frame);

			_targetAngle += frame;
			_currentAngle += frame;
			if (_targetAngle == 0f)
			{
				// The circle now sits on a 60-degree step, so the angle count restarts for the
				// next turn.
				_currentAngle = 0f;
				checkSolution();
			}
		}
		else if (Input.GetMouseButton(0) && _validClick)
		{
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

			float enter;
			if (_dragPlane.Raycast(ray, out enter))
			{
				Vector3 dragPoint = ray.origin + ray.direction * enter;

				// The sign of the cross product's z gives the drag direction around the picked
				// circle's centre.
				Vector3 perpendicular = Vector3.Cross(dragPoint - _currentAxis, _lastDrag - _currentAxis).normalized;

				float angleDelta = Vector3.Angle(_lastDrag - _currentAxis, dragPoint - _currentAxis);

				// Vector3.Angle is unsigned; multiplying by the cross product's z sign gives a
				// signed turn about Vector3.forward that follows the drag direction.
				float rotationAmount = angleDelta * -perpendicular.z;
				
				rotateCurrentPieces(rotationAmount);

				_currentAngle += rotationAmount;
				_lastDrag = dragPoint;
			}
		}
	}

	public void randomiseBoard(int maxNumberOfClicks)
	{
		for (int i = 0; i < maxNumberOfClicks; i++)
		{
			for (int j = 0; j < _numberOfCircles; j++)
			{
				getPiecesAroundPosition(_rotationAxis[j]);
				// Each pass turns every circle by ±60 × k degrees, with k from 1 to
				// maxNumberOfClicks/2. For example, 6 gives k in 1..3, so up to ±180 per circle.
				float angleDelta = (Random.Range(0, 2) * 2 - 1) * Random.Range(1, maxNumberOfClicks / 2 + 1) * 60;
				rotateCurrentPieces(angleDelta);
			}
		}
	}

	private void getPiecesAroundPosition(Vector3 position, float radius = 0.95f)
	{
		// Replaces the selection and sets _currentAxis, so later rotations pivot about this
		// centre.
		_currentPieces.Clear();
		_currentAxis = position;
		foreach (PrimaryColourPiece piece in _pieces)
		{
			if ((position - piece.transform.position).magnitude < radius)
			{
				_currentPieces.Add(piece);
			}
		}
	}

	private void checkSolution()
	{
		if (_targetAngle == 0f)
		{
			bool match = true;
			for (int i = 0; i < _pieces.Count; i++)
			{
				// Only positions are compared, within 0.1, so piece rotations do not affect the
				// result.
				if ((_originalPositions[i] - _pieces[i].transform.position).magnitude > 0.1f)
				{
					match = false;
					break;
				}
			}
			if (match)
			{
				queueLevelComplete(2);
			}
		}
	}

	private void rotateCurrentPieces(float angleDelta)
	{
		foreach (PrimaryColourPiece piece in _currentPieces)
		{
			piece.transform.RotateAround(_currentAxis, Vector3.forward, angleDelta);
		}
	}

	public override void resetPuzzle()
	{
		for (int i = 0; i < _pieces.Count; i++)
		{
			_pieces[i].transform.position = _originalPositions[i];
			_pieces[i].transform.rotation = _originalRotations[i];
		}
	}
}
