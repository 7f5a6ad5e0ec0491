/*
 * Base for puzzle players; subclasses override StartPlayback, and this version does nothing.
 */
using UnityEngine;

public class PuzzlePlayer : MonoBehaviour
{
	public virtual void StartPlayback() {
		
	}
}
