/*
 * Implements a draggable cup that snaps onto one of a list of seats. On mouse down the cup lifts
 * two units, and the cursor's hit on a horizontal plane through the world origin is recorded.
 * While the mouse is held, Update shifts a target point by the cursor's motion on that plane,
 * eases the cup toward it and remembers the last seat it came within one unit of. On release the
 * cup drops onto that seat, or returns to where it was picked up if no seat has been reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class DinnerPartyCup : MonoBehaviour {
	
	public System.Collections.Generic.List<GameObject> _seats;
	public int seatIndex = -1;

	private Vector3 originalPosition;
	private GameObject _currentSeat;
	private Vector3 targetPosition;

	private Vector3 _lastDrag;
	private Plane _dragPlane;
	
	private DinnerPartyPuzzle _puzzle;
	private bool _mouseDown = false;
	private float _maxSpeed = 20.0f;
	
	// Use this for initialization
	void Start () {
		_puzzle = FindObjectOfType(typeof(DinnerPartyPuzzle)) as DinnerPartyPuzzle;
	
			_dragPlane = new Plane(Vector3.up, Vector3.zero);
	}
	
	public void OnMouseDown()
	{
		_mouseDown = true;
		
		originalPosition = transform.position;
		// The lift also moves the starting target, so the cup stays raised while it is dragged.
		transform.position += new Vector3(0.0f, 2.0f, 0.0f);
		targetPosition = transform.position;
		
		Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
		
		float distance;
		
		// The raycast result is not checked; distance from the call is used as it comes back.
		_dragPlane.Raycast(ray, out distance);
		_lastDrag = ray.origin + (ray.direction * distance);
	}
	
	public void OnMouseUp()
	{
		if(_currentSeat == null)
		{
			transform.position = originalPosition;
		}
		else
		{
			transform.position = _currentSeat.transform.position;
		}
		
		_mouseDown = false;
	}
	
	private GameObject GetNearbySeat(Vector3 position)
	{
		position.y = 0.0f;
		for(int i=0; i<_seats.Count; ++i)
		{
			Vector3 seatPosition = new Vector3(_seats[i].transform.position.x, 0.0f, _seats[i].transform.position.z);
			// Only horizontal distance counts. The first seat within 1 unit wins and also sets
			// seatIndex.
			if((position - seatPosition).magnitude < 1.0f)
			{
				seatIndex = i;
				return _seats[i];
			}
		}
		return null;	
	}
	
	private void Update()
	{
		if(_mouseDown)
		{			
			// The Lerp fraction is 20*deltaTime, about 0.33 at 60 frames per second.
			float time = _maxSpeed * Time.deltaTime;
			
			Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
			float distance;
			
			if(_dragPlane.Raycast(ray, out distance))
			{
				Vector3 newPosition = ray.origin + (ray.direction * distance);
			
				// The target moves by the cursor's motion rather than jumping to the hit point,
				// which keeps the offset between cursor and cup.
				targetPosition += (newPosition - _lastDrag);
				
				transform.position = Vector3.Lerp(transform.position, targetPosition, time);
				
				GameObject nearbySeat = GetNearbySeat(transform.position);
				// _currentSeat is never cleared here; moving away from a seat keeps it until a
				// different seat comes within range.
				if(nearbySeat != _currentSeat && nearbySeat != null)
				{
					_currentSeat = nearbySeat;
				}
				
			
				_lastDrag = newPosition;
			}
		}
	}
}
