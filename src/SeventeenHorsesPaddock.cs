/*
 * Keeps the slots found among its children and fills them with horses. A horse goes into a random
 * free slot that matches its colour, and removeHorse empties whichever slots hold it. horseCount
 * counts filled slots, for comparison with solutionHorseCount.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeventeenHorsesPaddock : MonoBehaviour {

	/// <summary>
	/// The number of horses this paddock must hold for the puzzle to count as solved.
	/// </summary>
	public int solutionHorseCount = 0;

	List<SeventeenHorsesSlot> _slots;

	public int horseCount() {
		int count = 0;
		foreach(SeventeenHorsesSlot slot in _slots) {
			if(slot.occupant) {
				++count;
			}
		}

		return count;
	}

	/// <summary>
	/// Black horses only go in blackHorseOnly slots and other horses only in the rest. Returns
	/// false when no such slot is free.
	/// </summary>
	public bool addHorse(SeventeenHorsesHorse horse) {
		List<SeventeenHorsesSlot> availableSlots = new List<SeventeenHorsesSlot>();
		foreach(SeventeenHorsesSlot slot in _slots) {
			if(slot.occupant == null) {
				if(slot.blackHorseOnly) {
					if(horse.isBlack) {
						availableSlots.Add(slot);
					}
				}
				else {
					if(!horse.isBlack) {
						availableSlots.Add(slot);
					}
				}
			}
		}

		if(availableSlots.Count > 0) {
			// Random.Range excludes its int maximum, so any index from 0 to Count-1 can come up.
			SeventeenHorsesSlot slot = availableSlots[Random.Range(0, availableSlots.Count)];
			// Parenting and then zeroing the local values snaps the horse onto the slot, at unit
			// scale.
			horse.transform.parent = slot.transform;
			horse.transform.localPosition = Vector3.zero;
			horse.transform.localRotation = Quaternion.identity;
			horse.transform.localScale = Vector3.one;
			slot.occupant = horse;
			return true;
		}

		return false;
	}

	public void removeHorse(SeventeenHorsesHorse horse) {
		foreach(SeventeenHorsesSlot slot in _slots) {
			if(slot.occupant == horse) {
				slot.occupant = null;
			}
		}
	}

	public void Start() {
		// Slots are collected once here; calls before Start find _slots null, and slots added
		// later are never seen.
		_slots = new List<SeventeenHorsesSlot>(GetComponentsInChildren<SeventeenHorsesSlot>());
	}
}
