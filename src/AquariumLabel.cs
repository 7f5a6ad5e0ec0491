using UnityEngine;

public class AquariumLabel : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		// Queue 4000 draws the label after geometry and transparent objects.
		renderer.material.renderQueue = 4000;
	}
}
