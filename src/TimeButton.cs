/*
 * A clickable button that hands itself to the scene's TimePuzzle, which adds its _amount to the
 * clocks it lines up with.
 */
using UnityEngine;

public class TimeButton : MonoBehaviour
{
	public int _amount;
	private TimePuzzle _puzzle;
	
	// Use this for initialization
	void Start()
	{
		_puzzle = FindObjectOfType(typeof(TimePuzzle)) as TimePuzzle;
	}
	
	public void OnMouseUp()
	{
		_puzzle.onButtonMouseUp(this);
	}
}
