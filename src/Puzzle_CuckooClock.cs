/*
 * Links clock numbers and slots: each number records the slot it sits in, each slot records its
 * correct and its current number, and the solver gathers all slots in the scene at Start.
 */
using UnityEngine;

public class CuckooClockPuzzleNumber : MonoBehaviour
{
	public CuckooClockPuzzleSlot currentSlot;
}

public class CuckooClockPuzzleSlot : MonoBehaviour
{
	public CuckooClockPuzzleNumber correctNumber;
	public CuckooClockPuzzleNumber currentNumber;
}


public class CuckooClockPuzzleSolver : PuzzleBase
{
	public Material victoryMaterial;
	public ParticleSystem victoryFanfare;

	private CuckooClockPuzzleSlot[] _slots;

	void Start()
	{
		// Find slots
		_slots = FindObjectsOfType(typeof(CuckooClockPuzzleSlot)) as CuckooClockPuzzleSlot[];
	}
}
