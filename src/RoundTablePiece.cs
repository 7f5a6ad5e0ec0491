/*
 * Seated character; presses and releases go to RoundTablePuzzle, which sets targetPosition.
 */
using UnityEngine;

public class RoundTablePiece : MonoBehaviour {
	public GameObject seat;
	public int index;
	public Vector3 targetPosition;
	
	private RoundTablePuzzle _puzzle;
	
	/**
	 * Will be run when the level starts
	 **/
	void Start () {	
		targetPosition = transform.position;
		_puzzle = FindObjectOfType(typeof(RoundTablePuzzle)) as RoundTablePuzzle;
	}
	
	public void OnMouseDown() {
		_puzzle.onPieceMouseDown(this);
	}
	
	public void OnMouseUp() {
		_puzzle.onPieceMouseUp(this);
	}
	
	void Update () {
		float _maxSpeed = 20f;
		float amount =  _maxSpeed * Time.deltaTime;
		// Eases at 10 times deltaTime of the remaining gap per frame, half the cup's rate.
		transform.position = Vector3.Lerp(transform.position, targetPosition, amount / 2);
	}
}
