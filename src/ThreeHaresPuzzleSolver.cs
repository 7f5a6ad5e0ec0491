/*
 * Checks every frame whether the scene's hare pieces sit on top of each other with the right turns
 * relative to the first piece. One piece must be 120 degrees one way and one 120 degrees the other
 * way, each within 1.25 degrees, and neighbouring pieces must lie within 0.145 units. On a match
 * it snaps the pieces onto the first one with exact offsets and queues a level win after 3.5
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThreeHaresPuzzleSolver : PuzzleBase
{
	public ParticleSystem victoryEffect;
	
	private List<ThreeHaresPuzzlePiece> _pieces;
	
	private Plane _dragPlane;
	private Vector3 _dragStart;
	private Vector3 _lastDrag;
	private bool _solved = false;
	
	// Use this for initialization
	public void Start()
	{
		victoryEffect.enableEmission = false;
		
		_pieces = new List<ThreeHaresPuzzlePiece>(FindObjectsOfType(typeof(ThreeHaresPuzzlePiece)) as ThreeHaresPuzzlePiece[]);
		_solved = false;
		
		_dragPlane = new Plane(Vector3.up, Vector3.zero);
	}

	// Update is called once per frame
	public void Update()
	{
		checkSolution();
	}
	
	private void checkSolution()
	{
		bool check = true;
		bool clockWise = false;
		bool antiClockWise = false;
	
		// C# % keeps the sign, so a first piece at 30 degrees gives a target of -90, and
		// Mathf.DeltaAngle below treats that the same as 270.
		float desiredClockWiseAngle = (_pieces[0].transform.eulerAngles.y - 120.0f)%360;
		float desiredAntiClockWiseAngle = (_pieces[0].transform.eulerAngles.y + 120.0f)%360;
		
		int clockwisePiece = 0;
		int antiClockwisePiece = 0;
		
		for(int i = 1; i < _pieces.Count; i++)
		{
			// Neighbour indices wrap by modulo, so the last piece is also compared with the first.
			if((_pieces[i].transform.position - _pieces[(i - 1) % _pieces.Count].transform.position).magnitude > 0.145f)
			{
				check = false;
				break;
			}
			if((_pieces[i].transform.position - _pieces[(i + 1) % _pieces.Count].transform.position).magnitude > 0.145f)
			{
				check = false;
				break;
			}
			
			if(!clockWise)
			{
				if(Mathf.Abs(Mathf.DeltaAngle(_pieces[i].transform.localEulerAngles.y%360, desiredClockWiseAngle)) <= 1.25f)
				{
					clockwisePiece = i;
					clockWise = true;
					// The continue keeps one piece from counting for both directions.
					continue;
				}
			}
			
			if(!antiClockWise)
			{
				if(Mathf.Abs(Mathf.DeltaAngle(_pieces[i].transform.localEulerAngles.y%360, desiredAntiClockWiseAngle)) <= 1.25f)
				{
					antiClockwisePiece = i;
					antiClockWise = true;
					continue;
				}
			}
		}
		
		check = clockWise && antiClockWise;
		
		_solved = check;
		
		if(check)
		{
			for(int i = 1; i < _pieces.Count; i++)
			{
				// Snapping makes the stacked pieces exact rather than merely within the
				// tolerances.
				_pieces[i].transform.position = _pieces[0].transform.position;
				if(clockwisePiece == i)
				{
					_pieces[i].transform.Rotate(_pieces[0].transform.eulerAngles + new Vector3(0, -120, 0) - _pieces[i].transform.eulerAngles);
				}
				else if(antiClockwisePiece == i)
				{
					_pieces[i].transform.Rotate(_pieces[0].transform.eulerAngles + new Vector3(0, 120, 0) - _pieces[i].transform.eulerAngles);
				}
			}
			
			queueLevelComplete(3.5f);
		}
		else
		{
			victoryEffect.enableEmission = false;
		}
	}
	
	public bool IsSolved()
	{
		return _solved;
	}
	
	public override void resetPuzzle()
	{
		victoryEffect.enableEmission = false;
		_solved = false;
	}
}
