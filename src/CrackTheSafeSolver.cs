/*
 * Coordinates the safe dials. At start it finds every dial, randomises them and fills each total
 * label with the sum, across all dials, of the number shown in that column. Dials report mouse
 * down and up to it. While a dial is held, Update turns mouse motion on a plane through the world
 * origin into a rotation of that dial. The safe counts as solved only when every total equals 100;
 * checkSolution then shows the opened safe, starts the particles and queues completion.
 */
using UnityEngine;

public class CrackTheSafeSolver : PuzzleBase
{
	public System.Collections.Generic.List<TextMesh> _totals;
	public ParticleSystem victoryEffect;
	public GameObject openedSafe;
	
	private bool _showGUI;
	private System.Collections.Generic.List<CrackTheSafeDial> _dials;
	private CrackTheSafeDial _currentDial;
	
	private System.Collections.Generic.List<Vector3> _originalPositions;
	private System.Collections.Generic.List<Quaternion> _originalRotations;
	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;
	private bool _solved = false;
	
	public void onDialMouseDown(CrackTheSafeDial dial)
	{
		_currentDial = dial;
		// If the ray misses the drag plane, the grab point stays at the zero vector.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		float distance;
		Vector3 startPosition = new Vector3();
		if(_dragPlane.Raycast(ray, out distance))
		{
			startPosition = ray.origin + (ray.direction * distance);
		}
		
		// Update measures each frame's motion from _lastDrag, so it must start at the grab point.
		_lastDrag = _dragStart = startPosition;
	}
	
	public void onDialMouseUp(CrackTheSafeDial dial)
	{
		_currentDial = null;
	}
	
	public void OnGUI()
	{
	}
	
	public void Start()
	{
		victoryEffect.enableEmission = false;
		openedSafe.renderer.enabled = false;
		
		_dials = new System.Collections.Generic.List<CrackTheSafeDial>( FindObjectsOfType(typeof(CrackTheSafeDial)) as CrackTheSafeDial[] );
		
		
		_solved = false;
		randomiseDials();
		
		updateTotals();
	
		// The plane's normal is the z axis through the origin, so drag positions are vectors from
		// the origin in the z = 0 plane.
		_dragPlane = new Plane(-Vector3.forward, Vector3.zero);
	}
	
	
	public void Update()
	{
		// Once solved, dials can no longer be dragged, but checkSolution below still runs every
		// frame.
		if(_currentDial != null && !_solved)
		{
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			float distance;
			if(_dragPlane.Raycast(ray, out distance))
			{
				Vector3 newPosition = ray.origin + (ray.direction * distance);
				
				// For two points in the z = 0 plane, the cross product points along z, and its
				// sign gives the turn direction. Moving from (1,0,0) to (0,1,0) gives a cross z of
				// -1 and an angle of 90, so angleDelta is +90. No motion gives a zero cross
				// product and a delta of 0.
				Vector3 newCross = Vector3.Cross(newPosition, _lastDrag).normalized ;
				
				float examAngle = Vector3.Angle(_lastDrag, newPosition);
				
				float angleDelta = examAngle * -newCross.z ;
				rotateCurrentPieces(angleDelta);
				
				_lastDrag = newPosition;
			}
		}
		 checkSolution();
	}
	
	public void OnEnable()
	{
		_showGUI = true;
	}
	
	public void OnDisabled()
	{
		_showGUI = false;
	}
	
	private void randomiseDials()
	{
		for(int i=0; i<_dials.Count; ++i)
		{
			_dials[i].randomiseDial();
		}
	}
	
	public void updateTotals()
	{
		bool tempSolved = true;
		// Column i sums the number each dial currently shows at position i.
		for(int i=0; i<_totals.Count; ++i)
		{
			int total = 0;
			for(int j=0; j<_dials.Count; ++j)
			{
				total += _dials[j].GetNumberAtIndex(i);
			}
			
			_totals[i].text = total.ToString();
			
			// A single column that is not exactly 100 leaves the safe unsolved.
			if(total != 100)
				tempSolved = false;
		}
	
		_solved = tempSolved;
		checkSolution();
	}
	
	private void checkSolution()
	{
		
		if(_solved)
		{
		   openedSafe.renderer.enabled = true;
		   victoryEffect.enableEmission = true;
			queueLevelComplete(4.0f);
		}
		else
		{
			openedSafe.renderer.enabled = false;
			victoryEffect.enableEmission = false;
		}
	}
	
	private void rotateCurrentPieces(float angleDelta)
	{
		// Turns about -up, the same axis randomiseDial uses, so drag rotations and random
		// rotations share one direction convention.
		_currentDial.transform.Rotate(-Vector3.up, angleDelta);
	
	
	}
	
	/// <summary>
	/// Clears the solved state and hides the opened safe; the dial rotations are left as they are.
	/// </summary>
	public override void resetPuzzle()
	{
		_showGUI = true;
		victoryEffect.enableEmission = false;
		_solved = false;
	 
	openedSafe.renderer.enabled = false;
	}
}
