/*
 * Implements a button tied to the scene's PartyPuzzle, found at start. A click on a button flagged
 * winningPiece asks the puzzle to check the solution, and PlaySound lets the puzzle sound it on
 * touch. AddPiece registers the button with the puzzle and does nothing if no puzzle was found.
 */
using UnityEngine;

public class PartyPuzzleWinButton : PuzzleBase
{
	public bool winningPiece = false;
	
	private PartyPuzzle _partyPuzzle;
	
	public void AddPiece()
	{
		if(_partyPuzzle)
		{
			_partyPuzzle.AddPiece(this);
		}
	}
	
	public void OnMouseUpAsButton()
	{
		if(winningPiece && _partyPuzzle)
		{
			_partyPuzzle.CheckSolution();
		}
	}
	
	public void Start()
	{
		_partyPuzzle = FindObjectOfType(typeof(PartyPuzzle)) as PartyPuzzle;
	}
	
	public void PlaySound(){
		audio.Play();
	}
}
