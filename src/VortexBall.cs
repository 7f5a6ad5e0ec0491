using UnityEngine;


/// <summary>
/// Reports whether the ball sits inside endZone. Entering the zone prompts the puzzle to check for
/// a win.
/// </summary>
public class VortexBall : MonoBehaviour {

	public VortexPuzzle puzzle; 
	// Use this for initialization
	void Start () {
	
	}

	public GameObject endZone; 
	public bool InZone; 
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		if(other.gameObject == endZone)
		{
			InZone = true; 
			puzzle.checkSolution(); 
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject == endZone)
		{
			InZone = false; 
		}
	}
}
