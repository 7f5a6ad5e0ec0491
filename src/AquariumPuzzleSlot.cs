using UnityEngine;

public class AquariumPuzzleSlot : MonoBehaviour
{
	// these two are public so that the attached AquariumPuzzle script has easy access to them
	public AquariumPuzzlePiece occupant;
	/// <summary>
	/// When left empty, AquariumPuzzle does not check this slot.
	/// </summary>
	public AquariumPuzzlePiece correctPiece;
}
