using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * RoundTablePuzzle
 **/
public class RoundTablePuzzle : PuzzleBase {

	/** Victory Effect **/
	public ParticleSystem victoryEffect;
	public List<GameObject> _seats;
	
	public RoundTableCup _cup;
	public RoundTablePiece _tom;
	
	public GUIStyle headingStyle;
	public GUIStyle cluesStyle;
	
	public Texture2D cluesTexture;
	public Texture2D submitBtn;
	
    private float _maxSpeed = 20f;
    private List<RoundTablePiece> _pieces;
	public RoundTablePiece _currentPiece;
	private RoundTablePiece _swapPiece;
	private GameObject _swapSeat;
	private Vector3 targetPosition;

	private Vector3 _lastDrag;
	private Plane _dragPlane;
	
	Vector2 scrollPosition = Vector2.zero;
 
	public void onPieceMouseDown(RoundTablePiece piece) {
		_currentPiece = piece;
		_currentPiece.transform.position += new Vector3(0, 2, 0);
		targetPosition = _currentPiece.transform.position;

        // mouse INFO
        Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);

        float enter;
        _dragPlane.Raycast(ray, out enter);
        _lastDrag = ray.origin + (ray.direction * enter);
	}
	
	public void onPieceMouseUp(RoundTablePiece piece) {
		// No swap candidate means the piece returns to its own seat.
		if(_swapPiece == null) {
			_currentPiece.transform.position = _currentPiece.seat.transform.position;	
		} else {
			// Moves onto the swapped piece's seat before the seats are exchanged below, while
			// _swapPiece.seat still names that seat.
			_currentPiece.transform.position = _swapPiece.seat.transform.position;
			
			_swapPiece.seat = _currentPiece.seat;
			_currentPiece.seat = _swapSeat;
		}
		
		// Syncs the target so the piece's own Update does not pull it back toward the dragged
		// position.
		_currentPiece.targetPosition = _currentPiece.transform.position;
		
		_currentPiece = null;
		_swapSeat = null;
		_swapPiece = null;
	}
	
	public void OnEnable() {
	}
	
	public void OnDisable() {
	}
	
	void Start () {		
		_pieces = new List<RoundTablePiece>(FindObjectsOfType(typeof(RoundTablePiece)) as RoundTablePiece[]);

		victoryEffect.enableEmission = false;

		_dragPlane = new Plane(Vector3.up, Vector3.zero);

	}
	
	void Update () {
		if(_currentPiece != null) {
			
			float amount =  _maxSpeed * Time.deltaTime;

            // mouse INFO
            Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);

            float enter;
			if(_dragPlane.Raycast(ray, out enter) ) { // mouse position is on the plane
				Vector3 hitPoint = ray.origin + (ray.direction * enter);

				targetPosition += (hitPoint - _lastDrag);
				
				_currentPiece.transform.position = Vector3.Lerp(_currentPiece.transform.position, targetPosition, amount);
				
				// Keeps the piece's own easing from fighting the drag.
				_currentPiece.targetPosition = _currentPiece.transform.position;
				
				GameObject nearestSeat = GetNearbySeat(_currentPiece.transform.position);
				
				//snap to the correct pre-position
				if(nearestSeat != null && nearestSeat != _currentPiece.seat && (_swapSeat == null || _swapSeat == nearestSeat)) {
					//so is there an actual seat there, and is it the one we currently snapped to?
					
					if(nearestSeat != _currentPiece.seat && _swapSeat != nearestSeat) {
						//first store it
						_swapSeat = nearestSeat;
						
						//is there a seat there?
						RoundTablePiece otherPiece = GetRoundTablePieceFromSeat(nearestSeat);
						
						if(otherPiece != null) { //will be null if no one is sitting there
							//store the person as unused
							_swapPiece = otherPiece;
					
							// Slides the occupant toward the dragged piece's seat as a preview of
							// the swap.
							_swapPiece.targetPosition = _currentPiece.seat.transform.position;

                            if(_swapPiece.audio) {
                                _swapPiece.audio.Play();
                            }
						}
						
					}	
				} else {
					_swapSeat = null;
					if(_swapPiece) {
						_swapPiece.targetPosition = _swapPiece.seat.transform.position;
						_swapPiece = null;
					}

				}
				
				_lastDrag = hitPoint;
			}
			
		}
	}
	
	RoundTablePiece GetRoundTablePieceFromSeat(GameObject seat) {
		
		
		Vector3 position = new Vector3(seat.transform.position.x, 0, seat.transform.position.z);
		
		//me being lazy: [ ] to get one or null
		foreach(RoundTablePiece piece in _pieces) {
			Vector3 piecePosition = new Vector3(piece.transform.position.x, 0, piece.transform.position.z);
			
			Vector3 distance = piecePosition - position;
			
			// A piece counts as seated only within 0.1 units in x and z, so a piece that is still
			// moving is not found.
			if(distance.magnitude < 0.1f) {
				return piece;
			}
			
		}
		
		return null;
	}
	
	GameObject GetNearbySeat(Vector3 position) {
		position.y = 0;
		foreach(GameObject seat in _seats) {
			Vector3 seatPosition = new Vector3(seat.transform.position.x, 0, seat.transform.position.z);
			
			Vector3 distance = position - seatPosition; //xyz dist
			
			// Seat capture radius is 1.25 units, larger than the cup's 1 unit.
			if(distance.magnitude < 1.25f) {
				return seat;
			}
		}
		
		return null;
	}
	
	
	//get the index of the seat the right person is sitting in
	int GetTomSeatIndex() {
		for(int i = 0; i < _seats.Count; i++) {
			if(_seats[i] == _tom.seat) {
				return i;
			}
		}
		
		// Returns seat 0 when _tom's seat is not in the list.
		return 0;
		
	}
	
	public void checkSolution() {
		bool solved = true;
		
		//first get the seat next to tom in the counter-clockwise direction - his original position
		int tomSeatIndex = GetTomSeatIndex();
		
		//then check that the cup is next to him
		if(_cup.seatIndex != tomSeatIndex) {
			solved = false;
		}
		
		//then check that each proceeding character has the right name
		for(int i = 0; i < _seats.Count; i++) {
			//so if tom was at pos 5, and we start at pos 6, we should get 2
			RoundTablePiece character = GetRoundTablePieceFromSeat(_seats[tomSeatIndex]);
			
			
			if(character == null || character.index != i) { //make sure it isn't null
				solved = false;
				break;
			}
			
			tomSeatIndex++;
				
			if(tomSeatIndex == _seats.Count) {
				tomSeatIndex = 0;
			}
		}
		
		
		if(solved) {
			queueLevelComplete(3);
		} else {
			victoryEffect.enableEmission = false;

            // Any mismatch fails the level.
            queueLevelFailed(3, false);
		}
		
	}
}
