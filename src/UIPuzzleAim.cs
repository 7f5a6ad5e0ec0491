using UnityEngine;

/// <summary>
/// Aim popup; all behaviour comes from UIPuzzlePopups.
/// </summary>
public class UIPuzzleAim : UIPuzzlePopups {
	// Update is called once per frame
	void Update () {
	
	}
}
