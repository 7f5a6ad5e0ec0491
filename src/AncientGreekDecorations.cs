/*
 * Moves each child mesh's material instance into render queue 2900 when the object starts.
 */
using UnityEngine;

public class AncientGreekDecorations : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer renderer in renderers) {
			renderer.material.renderQueue = 2900;
		}
	}
}
