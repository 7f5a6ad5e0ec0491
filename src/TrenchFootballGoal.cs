using UnityEngine;

public class TrenchFootballGoal : PuzzleBase 
{
	// Use this for initialization
	void Start () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		// Only a collider with this goal's tag counts. Freezing it keeps it in the goal.
		if (other.tag == tag && GameManager.instance)
		{
			other.rigidbody.isKinematic = true;
			queueLevelComplete(2.0f);
		}
	}
	void OnTriggerStay(Collider other)
	{
		
	}
	void OnTriggerExit(Collider other)
	{

	}

	// Update is called once per frame
	void Update () 
	{
	}
}
