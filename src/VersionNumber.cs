using UnityEngine;

/// <summary>
/// Start and Update are empty, so attaching this has no runtime effect.
/// </summary>
public class VersionNumber : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
