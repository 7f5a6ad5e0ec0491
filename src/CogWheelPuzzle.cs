/*
 * Holds the balls of a tilt puzzle at their starting points until startPuzzle releases them, and
 * registers itself with an optional SelectDifficulty in Awake. Each frame, Update pins kinematic
 * balls to their starts, freezes all balls outside the level state, or unfreezes them when play
 * returns. balls and startingPositions are paired by index, so startingPositions needs at least as
 * many entries as balls.
 */
using UnityEngine;
using System.Collections.Generic;


public class CogWheelPuzzle : PuzzleBase 
{
    public List<GameObject> balls;
    public List<Transform> startingPositions;
    public SelectDifficulty _selectDifficulty;
    public bool PuzzleStarted = false;
    
    public void Awake()
    {
        if (_selectDifficulty)
        {
            _selectDifficulty._puzzle = this;
        }
    }
    
	// Use this for initialization
	public void Start ()
    {
        resetPuzzle();
	}
	
    public void Update()
    {
        // When there is no difficulty selector, or its PuzzleTimer() returns exactly -10, each
        // kinematic ball is held at its paired start position.
        if (_selectDifficulty == null || _selectDifficulty.PuzzleTimer() == -10.0f)
        {
            for (int i =0; i < balls.Count; ++i)
            {
                if (balls[i].rigidbody.isKinematic)
                {
                    balls[i].rigidbody.transform.position = startingPositions[i].position;
                }
            }
        }
        else if (GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level)
        {
            for (int i = 0; i < balls.Count; ++i)
            {
                balls[i].rigidbody.isKinematic = true;
            }
        }
        else if (balls[0].rigidbody.isKinematic)
        {
            for (int i = 0; i < balls.Count; ++i)
            {
                balls[i].rigidbody.isKinematic = false;
            }
        }
    }
    
    public void gameWasResumed()
    {

    }
    
    public override void resetPuzzle()
    {
        for (int i = 0; i < balls.Count; ++i)
        {
            // Kinematic balls ignore forces, so each one stays where it is placed until
            // startPuzzle clears the flag.
            balls[i].rigidbody.isKinematic = true;
            balls[i].rigidbody.transform.position = startingPositions[i].position;
        }
    }
    
    public override void startPuzzle()
    {
        foreach(GameObject ball in balls)
        {
            ball.rigidbody.isKinematic = false;
        }
		PuzzleStarted = true;
    }
}
