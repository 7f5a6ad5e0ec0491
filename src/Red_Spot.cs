using UnityEngine;
using System.Collections.Generic;

/** The red spot PuzzleBase **/
public class Red_Spot : PuzzleBase {

	/** Victory Effect **/
	public ParticleSystem victoryEffect;
		
	private bool _solved;
	private Grey_Spot _currentSpot;
	
	private List<Grey_Spot> _spots;
	private Vector3 _lastPosition;
	private Plane _dragPlane;
	
	/**
	 * Start
	 **/
	private void Start() {
		//We do not want the victory particle emission until we solved the puzzle
		victoryEffect.enableEmission = false;
		
		// Grey spots are collected once at start, so spots created later are not in the list.
		_spots = new List<Grey_Spot>(FindObjectsOfType(typeof(Grey_Spot)) as Grey_Spot[]);
		// Dragging happens on the z = 0 plane facing the camera axis.
		_dragPlane = new Plane(-Vector3.forward, Vector3.zero);
	}
	
	/**
	 * Update, handles/sets drag of the puzzle pieces.
	 **/
	private void Update() {
		// Once solved, dragging stops even if a spot is still held.
		if(_currentSpot != null && !_solved) {
			Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
								
			float enter;
			if(_dragPlane.Raycast(ray, out enter)) {
				Vector3 hitPoint = ray.origin + (ray.direction * enter);
				// Moves by the change in the hit point rather than snapping to it, so the grab
				// offset under the finger is kept.
				_currentSpot.transform.position += (hitPoint - _lastPosition);
				_lastPosition = hitPoint;
			}
		}
	}
	
	/**
	 * On spot mouse down
	 **/
	public void onSpotMouseDown(Grey_Spot spot) {
		_currentSpot = spot;
		
		//create a new ray from the touch position
		Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
		
		float enter;
		var hitPoint = new Vector3();
		if(_dragPlane.Raycast(ray, out enter) ) {
			hitPoint = ray.origin + (ray.direction * enter);
		}
		// If the ray misses the plane the origin is used, which makes the first drag frame jump by
		// the full hit point.
		_lastPosition = hitPoint;
	}


    /**
     * On spot mouse up
     **/
    public void onSpotMouseUp(Grey_Spot spot) {
        _currentSpot = null;
        checkSolution();
    }

    /**
     * Check if solution is correct
     **/
    private void checkSolution() {
        bool solved = true;
		
		//this better reflects but still doesn't work when red dot is below/close w/ the grey ones
		Vector3 point = transform.position;
		// A point five local y-scale units above the red spot sets the radius of the search.
		point.y += 5 * transform.localScale.y;
		
		Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(point));
		Ray ray2 = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(transform.position));
		//yo we don't even need z really since it's a 2D cross-section
		float distance = Mathf.Abs(ray.origin.y - ray2.origin.y);
		
		RaycastHit info;
		
		//shoot rays 360 degrees away, backwards (forwards is downwards)
		for(var i = 0; i < 360; i++) {
			// Cos and Sin take radians, so i from 0 to 359 gives 360 directions in radians rather
			// than whole degrees.
			float xaxis = Mathf.Cos(i);
			float yaxis = Mathf.Sin(i);
			
			// Steps inward from just inside the radius in 0.15 steps; a radius of 1 gives 0.95,
			// 0.80, ... 0.05.
			for(var j = distance-0.05f; j > 0; j -= 0.15f) {
				Ray testRay = ray2;
				testRay.origin = testRay.origin + new Vector3(xaxis * j, yaxis *j, 0);
				
				//okay the .direction shouldn't be static but it's close enough
				if(Physics.Raycast(testRay, out info, 20)) {

					// Any ray that reaches the red spot means it is still visible; break leaves
					// only the inner loop, so the remaining angles still run.
					if(info.collider.gameObject.GetComponent("Red_Spot")) {						
						solved = false;
						break;
					}
				}
			}
			
		}
        
        
        _solved = solved;
        if (solved) {
            // Solved is stored first so Update stops dragging before completion is queued.
            queueLevelComplete(2);
        } else {
            victoryEffect.enableEmission = false;
        }
    }
}
