/*
 * Lists keys; PuzzleSolver counts this lock met when any key is close.
 */
using UnityEngine;

public class PuzzlePieceLock : MonoBehaviour {
	
	public GameObject[] keys;
}
