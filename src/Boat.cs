/*
 * A clickable boat that passes clicks to the scene's BoatPuzzleSolver, found at start; it holds
 * seats, a size, route endpoints and a rowing clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boat : MonoBehaviour {
	public List<BoatSeat> seats;
	public int size;
	public bool atDestination;
	public Transform startPosition;
	public Transform endPosition;
	public AudioClip rowClip;

	BoatPuzzleSolver _solver;

	public void OnMouseUpAsButton()
	{
		_solver.onBoatTouched(this);
	}
	
	// Use this for initialization
	public void Start () {
		_solver = FindObjectOfType(typeof(BoatPuzzleSolver)) as BoatPuzzleSolver;
		atDestination = false;
		renderer.material.renderQueue = 3001;
	}
}
