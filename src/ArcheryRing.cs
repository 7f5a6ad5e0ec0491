/*
 * Forwards mouse presses and releases on a ring to the scene's ArcheryPuzzle, which is found once
 * at start and scores the ring's value.
 */
using UnityEngine;

public class ArcheryRing : MonoBehaviour {
	public int _value;
	ArcheryPuzzle _solver;
	public void OnMouseDown()
	{
		_solver.onRingMouseDown(this);
	}
	
	public void OnMouseUp()
	{
		_solver.onRingMouseUp(this);
	}
	
	public void Start()
	{
		_solver = FindObjectOfType(typeof(ArcheryPuzzle)) as ArcheryPuzzle;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
