using UnityEngine;

public class AntNestPuzzleSolver : PuzzleBase {
	public ParticleSystem victoryFanfare;
	AntNestPuzzleSlot[] _slots;
	// Use this for initialization
	public void Start () {
		// Slots are gathered once at start, so slots created later are not checked.
		_slots = FindObjectsOfType(typeof(AntNestPuzzleSlot)) as AntNestPuzzleSlot[];
	}
	
	// Update is called once per frame
	public void Update () {
		// Checked every frame. With no slots, complete stays true.
		bool complete = true;
		foreach(AntNestPuzzleSlot slot in _slots)
		{
			if(slot.currentAnt != slot.correctAnt)
				complete = false;
		}
		if(complete)
			queueLevelComplete(2f);
	}
}
