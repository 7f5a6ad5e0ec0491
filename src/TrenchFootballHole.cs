/*
 * Watches for the assigned ball entering this trigger and, one second later, moves it back to the
 * start point held by the scene's TrenchFootball.
 */
using UnityEngine;

public class TrenchFootballHole : MonoBehaviour 
{
	TrenchFootball _puzzle = null;
	public Collider _ball = null;

	// Use this for initialization
	void Start () 
	{
		_puzzle = FindObjectOfType(typeof(TrenchFootball))as TrenchFootball;
	}

	void OnTriggerEnter(Collider other)
	{
		if ( other == _ball)
		{
			Invoke("ResetBall", 1.0f);
		}
	}
	void OnTriggerStay(Collider other)
	{
		
	}
	void OnTriggerExit(Collider other)
	{

	}
	void ResetBall()
	{
		_ball.transform.position = _puzzle._startLocaiton.transform.position;
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
