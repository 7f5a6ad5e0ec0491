using UnityEngine;
using System.Collections.Generic;

public class FlamingoPuzzle :  PuzzleBase {
	public List<GameObject> balls;
	public List<Transform> startingPositions;
	public FlamingoField field;
	private float _rotateRate = 10f;
	public SelectDifficulty _selectDifficulty;

	public void Awake() {
		if( _selectDifficulty ) {
			_selectDifficulty._puzzle = this;
		}
	}

	// You can restart a puzzle
	public override void resetPuzzle() {
		// startingPositions must have at least as many entries as balls, matched by index.
		for(int i=0;i<balls.Count;i++)
		{
			balls[i].rigidbody.isKinematic = true;
			balls[i].rigidbody.transform.position = startingPositions[i].position;
		}
		
	}

	// You can start a puzzle, maybe not nessasary as what use does a puzzle have when it can't be started, maybe for puzzles with multiple stages perhaps
	public override void startPuzzle() {
		foreach(GameObject ball in balls)
		{
			ball.rigidbody.isKinematic = false;
		}
	
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// While no difficulty selector exists or the timer reads -10, kinematic balls are pinned
		// to their starts.
		if(_selectDifficulty == null || _selectDifficulty.PuzzleTimer() == -10f)
		{
			for(int i=0;i<balls.Count;i++)
			{
				if(balls[i].rigidbody.isKinematic)
					balls[i].rigidbody.transform.position = startingPositions[i].position;
			}
		}
		else
		{
			if(GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level)
			{
				// Only balls[0] is checked as a flag for all balls, so every ball must share the
				// same kinematic state; an empty list throws here.
				if(!balls[0].rigidbody.isKinematic)
				{
					for(int i=0;i<balls.Count;i++)
					{
						balls[i].rigidbody.isKinematic = true;
					}
				}
				return;
			}

			if(balls[0].rigidbody.isKinematic)
			{
				for(int i=0;i<balls.Count;i++)
				{
					balls[i].rigidbody.isKinematic = false;
				}
			}
		}
	}
	void FixedUpdate()
	{
		
	}
	public void checkSolution() {		
		// Solved if all balls in the zone
		bool solved = true;
		for(int i=0;i<balls.Count;i++)
		{
			if(!balls[i].GetComponent<FlamingoBall>().InZone)
			{
				solved = false;
			}
		}
  
		if (solved) {
			for(int i=0;i<balls.Count;i++)
			{
				// Freezing the balls stops them rolling back out of the zone before completion
				// fires.
				balls[i].rigidbody.isKinematic = true;
			}
			queueLevelComplete(2.0f);
		}	
	}
}
