/*
 * One place in a paddock that holds a single horse; blackHorseOnly picks the colour allowed in.
 */
using UnityEngine;

public class SeventeenHorsesSlot : MonoBehaviour {

	public SeventeenHorsesHorse occupant;
	public bool blackHorseOnly = false;
}
