/*
 * Releasing a click on this collider pours from into to.
 */
using UnityEngine;


public class ThreeJugsPuzzleButton : MonoBehaviour {
	public ThreeJugsPuzzleContainer from;
	public ThreeJugsPuzzleContainer to;
	
	public void OnMouseUpAsButton() {
		from.pourInto(to);
	}
}
