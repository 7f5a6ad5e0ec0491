/*
 * Slot data: the ant it should hold, the ant it holds, and the slots reachable from it.
 */
using UnityEngine;

public class AntNestPuzzleSlot : MonoBehaviour {
	public AntNestPuzzleAnt correctAnt;
	public AntNestPuzzleAnt currentAnt;
	public AntNestPuzzleSlot[] connections;
}
