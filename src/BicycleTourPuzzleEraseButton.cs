/*
 * Clicking this button undoes the newest town of the bicycle tour through the scene's solver,
 * which is found at start.
 */
using UnityEngine;

public class BicycleTourPuzzleEraseButton : MonoBehaviour {
	
	BicycleTourPuzzleSolver _solver;
	public BicycleTourPuzzleEraseButton(){}
	public void OnMouseUpAsButton()
	{
	    _solver.erase();
	}

	// Use this for initialization
	public void Start () {
	    _solver = FindObjectOfType(typeof(BicycleTourPuzzleSolver)) as BicycleTourPuzzleSolver;
	}
}
