using UnityEngine;

/// <summary>
/// History popup; all behaviour comes from UIPuzzlePopups.
/// </summary>
public class UIPuzzleHistory : UIPuzzlePopups {
	// Update is called once per frame
	void Update () {
	
	}
}
