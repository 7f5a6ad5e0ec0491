/*
 * Implements a board piece that eases every frame toward targetPosition, a public field
 * initialised to the piece's starting position. Mouse presses and releases are forwarded to the
 * scene's DinnerPartyPuzzle. After each move, the local position is clamped to x within ±8.08 and
 * z within ±5.6. A piece inside the corner beyond x -5.7 and z -2.8 is also pushed out of that
 * corner.
 */
using UnityEngine;

public class DinnerPartyPiece : MonoBehaviour
{
	public GameObject seat = null;
	public int index = 0;

	private DinnerPartyPuzzle _puzzle;
	public Vector3 targetPosition;
	
	// Use this for initialization
	void Start ()
	{
		targetPosition = transform.position;
		_puzzle = FindObjectOfType(typeof(DinnerPartyPuzzle)) as DinnerPartyPuzzle;
	}
	
	public void OnMouseDown()
	{
		_puzzle.onPieceMouseDown(this);
	}
	
	public void OnMouseUp()
	{
		_puzzle.onPieceMouseUp(this);
	}
	
	private void Update()
	{
		float time = 20.0f * Time.deltaTime;
		
		// The fraction is 20*deltaTime halved, which is about 0.17 at 60 frames per second.
		transform.position = Vector3.Lerp(transform.position, targetPosition, time / 2);
		
		// Make sure the plate doesn't go off the board
		
		Vector3 posn = transform.localPosition;
		
		// Both distances are negative here, and the piece is pushed out along the axis with the
		// smaller overlap. At x -6, z -4, distanceX is -0.3 and distanceZ is -1.2, so x is set to
		// -5.7.
		if(posn.z < -2.8 && posn.x < -5.7f)
		{
			float distanceX = (posn.x - (-5.7f));
			float distanceZ = (posn.z - (-2.8f));
			if(distanceZ < distanceX)
			{
				posn.x -= (posn.x - (-5.7f));
			}
			else
			{
				posn.z -= distanceZ;
			}
		}
		
		if(posn.x < -8.08f)
		  posn.x = -8.08f;
		
		if(posn.x > 8.08f)
		  posn.x = 8.08f;
		
		if(posn.z > 5.6f)
		  posn.z = 5.6f;
		
		if(posn.z < -5.6f)
		  posn.z = -5.6f;
		
		transform.localPosition = posn;
	}
}
