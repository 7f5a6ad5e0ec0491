/*
 * Collects every ThreeCardsPile in the scene at start. When checkSolution is called, it tests
 * whether the piles together hold card indices 2, 3 and 4, and queues a level win or failure with
 * a 3 second delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThreeCardsPuzzle : PuzzleBase
{
	private bool _solved;
	public ParticleSystem victoryEffect;
	private bool _showGUI;
	private List<ThreeCardsPile> _cards;
	public List<Texture2D> cards;
	public GameObject rightCard;
	
	// Use this for initialization
	void Start()
	{
		_cards = new List<ThreeCardsPile>(FindObjectsOfType(typeof(ThreeCardsPile)) as ThreeCardsPile[]);
		victoryEffect.enableEmission = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void checkSolution()
	{
		bool fourIn = false;
		bool threeIn = false;
		bool fiveIn = false;
		
		foreach(ThreeCardsPile pile in _cards)
		{
			if(pile.cardIndex == 3)
			{
				fourIn = true;
			}
			else if(pile.cardIndex == 2)
			{
				threeIn = true;
			}
			else if(pile.cardIndex == 4)
			{
				fiveIn = true;
			}
		}
		
		// Each of the three indices must appear on some pile, and the order and any extra piles
		// are ignored. So indices 2, 3, 4 solve it while 2, 3, 3 do not.
		_solved = fourIn && threeIn && fiveIn;
		
		if(_solved)
		{
			queueLevelComplete(3.0f);
		}
		else
		{
			victoryEffect.enableEmission = false;
			queueLevelFailed(3.0f, false);
		}
	}
	
	public void OnEnable()
	{
		_showGUI = true;
	}
	
	public void OnDisable()
	{
		_showGUI = false;
	}
	
	public bool IsSolved()
	{
		return _solved;
	}
}
