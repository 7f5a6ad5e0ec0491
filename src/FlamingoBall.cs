using UnityEngine;

/// <summary>
/// Tracks whether this ball is inside endZone; the puzzle checks all balls each time one enters.
/// </summary>
public class FlamingoBall : MonoBehaviour {
	public FlamingoPuzzle puzzle;
	public GameObject endZone;
	public bool InZone;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other)
	{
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
