/*
 * Each frame checks every slot that has a correct piece assigned, and queues level completion once
 * all of them hold that piece; slots without one are ignored.
 */
using UnityEngine;

public class AquariumPuzzle : PuzzleBase
{
	public ParticleSystem victoryFanfare;
	
	AquariumPuzzleSlot[] _slots;

	private void Start()
	{
		_slots = FindObjectsOfType(typeof(AquariumPuzzleSlot)) as AquariumPuzzleSlot[];
	}
	
	private void Update()
	{
		bool complete = true;
		
		foreach(AquariumPuzzleSlot slot in _slots)
		{
			if(slot.correctPiece && slot.correctPiece != slot.occupant)
			{
				complete = false;
				break;
			}
		}

		if(complete)
		{
			queueLevelComplete(2);
		}
	}
}
