/*
 * Clicking an ant moves it into the first connected slot with no ant and updates both slots'
 * occupant links; if every neighbour is full, nothing happens.
 */
using UnityEngine;

public class AntNestPuzzleAnt : MonoBehaviour {
	public AntNestPuzzleSlot currentSlot;
	
	public void OnMouseUpAsButton()
	{
		foreach(AntNestPuzzleSlot slot in currentSlot.connections)
		{
			if(slot.currentAnt == null)
			{
				if(audio)
					audio.Play();
				currentSlot.currentAnt = null;
				currentSlot = slot;
				currentSlot.currentAnt = this;
				transform.position = currentSlot.transform.position;
				break;
			}
		}
	}
}
