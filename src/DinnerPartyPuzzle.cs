using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Seat-based puzzle: solved only when the cup ends on seat index 4 of _seats, so the order of that
/// list is part of the solution.
/// </summary>
public class DinnerPartyPuzzle : PuzzleBase {
	public ParticleSystem victoryEffect;							// Particle effect for victory
	public List <GameObject>	_seats;								// All the seats
	public DinnerPartyCup		_cup;								// The cup
	public DinnerPartyPiece		_tom;								// Tom

	public GUIStyle				headingStyle;						// Heading Style
	public GUIStyle				cluesStyle;						// Clues Style
	public Texture2D			submitTexture;						// Submit Texture

	private bool				_showGUI;							// GUI visisble?

	private List <DinnerPartyPiece> _pieces;						// List of all pieces
	public DinnerPartyPiece		_currentPiece;						// Currently moving/selected piece
	private DinnerPartyPiece	_swapPiece;							// Potential swap piece
	private Vector2				scrollPosition = Vector2.zero;		// Scroll view of the instructions
	private GameObject 			_swapSeat;							// Potential swap seat
	private float 				_maxSpeed = 20.0f;					// Max speed for IK object to move
	private Vector3				targetPosition;						// Target position for IK object to move to
	private Vector3				_lastDrag;							// Last drag IK object dragged to
	private Plane				_dragPlane;							// Plane dragging can happen on

	// Called when area clicked
	public void onPieceMouseDown(DinnerPartyPiece piece) {
		_currentPiece = piece;

		// Lift piece slightly off the ground for a selection effect
		_currentPiece.transform.position += new Vector3(0, 0.5f, 0);
		// Drag target starts at the lifted height, so later drag deltas keep the piece raised
		// until mouse up.
		targetPosition = _currentPiece.transform.position;

		// Find last drag location
		Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);

		float offset;
		// Raycast result is ignored here; if the ray misses the plane, offset is not a usable hit
		// distance and _lastDrag can be off until the next hit.
		_dragPlane.Raycast(ray, out offset);
		_lastDrag = ray.origin + ray.direction * offset;
	}

	// Called when mouse released
	public void onPieceMouseUp(DinnerPartyPiece piece) {
		// return piece to ground level
		_currentPiece.transform.position -= new Vector3(0, 0.5f, 0);
		// Lowering must mirror the 0.5 lift in onPieceMouseDown or pieces drift vertically on
		// every click.
		_currentPiece.targetPosition = _currentPiece.transform.position;
		_currentPiece = null;
		_swapSeat = null;
		_swapPiece = null;
	}

	public void OnEnable() {
		_showGUI = true;
	}

	public void OnDisabled() {
		_showGUI = false;
	}

	// Use this for initialization
	void Start () {
		// Get all the pieces
		_pieces = new List<DinnerPartyPiece>(FindObjectsOfType( typeof(DinnerPartyPiece) ) as DinnerPartyPiece[]);

		// Disable particle effect emission
		victoryEffect.enableEmission = false;

		// Create the drag plane
		_dragPlane = new Plane(Vector3.up, Vector3.zero);
	}
	
	// Update is called once per frame
	void Update () {
		// Update position of current piece if needed
		if (_currentPiece != null) {
			// Work out the maximum amount this puzzle allows the piece to move 
			float maxMovement = _maxSpeed * Time.deltaTime;

			// Work out the ray for the mouse position
			Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
	
			// Work out the drag point
			float offset;
			if (_dragPlane.Raycast(ray, out offset)) { 
				Vector3 newDrag = ray.origin + ray.direction * offset;

				// Only the change since the last frame is applied, so the grab offset between
				// cursor and piece is kept.
				targetPosition += newDrag-_lastDrag;
	
				// Move the object towards the target, but not too far
				_currentPiece.transform.position = Vector3.Lerp(_currentPiece.transform.position, targetPosition, maxMovement);

				// Lerp factor is speed times frame time, e.g. 20 * 0.016 = 0.32 of the remaining
				// gap per frame; above 1 it clamps and snaps to the target.
				_currentPiece.targetPosition = _currentPiece.transform.position;
				_lastDrag = newDrag;
			}
		}
	}

	// Return the dinner party piece attached to a particular seat (if any)
	DinnerPartyPiece GetDinnerPartyPieceFromSeat(GameObject seat) {
		// Height is ignored so a lifted piece still matches its seat horizontally.
		Vector3 seatPos = new Vector3(seat.transform.position.x, 0, seat.transform.position.z);

		// Itterate through all the pieces, find the piece closest to the seat (if any)
		foreach (DinnerPartyPiece piece in _pieces) {
			Vector3 piecePos = new Vector3(piece.transform.position.x, 0, piece.transform.position.z);

			Vector3 delta = piecePos-seatPos;

			// A piece counts as seated only within 0.1 of the seat centre; the first match in
			// _pieces wins.
			if (delta.magnitude < 0.1f)  {
				return piece;
			}
		}

		return null;
	}

	GameObject GetNearbySeat(Vector3 position) {
		position.y = 0.0f;
		foreach (GameObject seat in _seats) {
			Vector3 seatPos = new Vector3(seat.transform.position.x, 0, seat.transform.position.z);

			Vector3 delta = position - seatPos;
			// Seats are tested in list order and the first within 1.25 is returned, so overlapping
			// radii favour earlier seats.
			if (delta.magnitude < 1.25f) {
				return seat;
			}
		}

		return null;
	}

	int GetTomSeatIndex() {
		for (int ii=0; ii<_seats.Count; ii++) {
			if (_seats[ii] == _tom.seat) {
				return ii;
			}
		}

		// Returns 0 when Tom has no matching seat, which cannot be told apart from seat 0.
		return 0;
	}

	public void checkSolution() {	
		bool correct = true;

		if (_cup.seatIndex != 4) {
			correct = false;
		}

		// Puzzle solved? Yay! Display the message
		if (correct) {
			queueLevelComplete(3.0f);
		} else {
			queueLevelFailed(2.0f,false);
			victoryEffect.enableEmission = false;
		}
	}
}
