/*
 * Forwards a click on this card to the first BlindManCardPuzzle in the scene, which Start looks up
 * once.
 */
using UnityEngine;


public class BlindManCard : MonoBehaviour 
{
    public bool isSolutionCard;
    private BlindManCardPuzzle _puzzle;
    // Use this for initialization
	public void Start () 
    {
        _puzzle = FindObjectOfType(typeof(BlindManCardPuzzle)) as BlindManCardPuzzle;
	}
	
	public void OnMouseUpAsButton ()
    {
        _puzzle.selectCard(this);
	}
}
