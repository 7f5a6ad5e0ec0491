/*
 * Draggable cup that lifts 2 units when pressed and, while held, follows the mouse across the y=0
 * plane with easing. On release it drops onto the last seat it passed near, or back where it was
 * picked up. The index of that seat stays in seatIndex for RoundTablePuzzle's solution check.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoundTableCup : MonoBehaviour {

	public List<GameObject> _seats;

    private float _maxSpeed = 20f;
	private Vector3 originalPosition;
	private GameObject _currentSeat;
	private Vector3 targetPosition;
	
	private Vector3 _lastDrag;
	private Plane _dragPlane;
	
	/// <summary>
	/// Stays -1 until the cup first comes within reach of a seat.
	/// </summary>
	public int seatIndex = -1;
	
	private RoundTablePuzzle _puzzle;
	
	private bool _mouseDown;
	
	/**
	 * Start of this puzzle
	 **/
	void Start () {	
		_puzzle = FindObjectOfType(typeof(RoundTablePuzzle)) as RoundTablePuzzle;
		_dragPlane = new Plane(Vector3.up, Vector3.zero);

	}
	
	public void OnMouseDown()
	{
        _mouseDown = true;
        originalPosition = transform.position;
        // Lifted so it clears the table while dragged; targetPosition starts from the lifted spot.
        transform.position += new Vector3(0, 2, 0);
        targetPosition = transform.position;

        // mouse INFO
        Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);

        float enter;
        _dragPlane.Raycast(ray, out enter);
        _lastDrag = ray.origin + (ray.direction * enter);
	   
        if(audio) {
            audio.Play();
        }
    }
	
	public void OnMouseUp()
	{
		// Once set, _currentSeat is never cleared, so after passing any seat the cup lands on the
		// last one matched, even when released far away.
		if(_currentSeat == null) {
			transform.position = originalPosition;
		} else {
			transform.position = _currentSeat.transform.position;
		}

        _mouseDown = false;
	}
	
	GameObject GetNearbySeat(Vector3 position) {
		// Height is ignored, so the lifted cup still matches: a cup at (3,2,0) and a seat at
		// (3.5,0,0) are 0.5 apart, which is under 1.
		position.y = 0;
		for(int i = 0; i < _seats.Count; i++) {
			Vector3 seatPosition = new Vector3(_seats[i].transform.position.x, 0, _seats[i].transform.position.z);
			
			if((position - seatPosition).magnitude < 1f) {
				// The first seat in list order within range wins.
				seatIndex = i;
				return _seats[i];
			}
		}
		
		return null;
	}
	
	void Update() {
        if (_mouseDown) {
            float amount = _maxSpeed * Time.deltaTime;

            // mouse INFO
            Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);

            float enter;
            if (_dragPlane.Raycast(ray, out enter)) { // mouse position is on the plane
                Vector3 hitPoint = ray.origin + (ray.direction * enter);

                // The target moves by the mouse's delta on the plane since the last frame, and the
                // cup eases toward it at 20 times deltaTime.
                targetPosition += (hitPoint - _lastDrag);

                transform.position = Vector3.Lerp(transform.position, targetPosition, amount);

                GameObject nearestSeat = GetNearbySeat(transform.position);

                //snap to the correct pre-position
                if (nearestSeat != _currentSeat && nearestSeat != null) {
                    _currentSeat = nearestSeat;
                }

                _lastDrag = hitPoint;
            }
        }
	}
}
