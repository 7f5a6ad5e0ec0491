using System.Collections.Generic;
using UnityEngine;

public class SpotTheDogPuzzle : PuzzleBase {

	public List<GameObject> balls;
	public List<Transform> startingPositions;

	public SelectDifficulty _selectDifficulty;
    private List<SpotTheDogSpot> _spots;

    public void Awake() {
	    if(_selectDifficulty) {
            // Registers this puzzle with the difficulty screen before any Start runs.
            _selectDifficulty._puzzle = this;
	    }
    }

    /** Reset position of puzzle balls so the user isn't annoyed **/
    public override void resetPuzzle() {
        for (int i = 0; i < balls.Count; i++) {
            // Balls are made kinematic before they are moved so physics does not act on them;
            // startingPositions needs at least as many entries as balls.
            balls[i].rigidbody.isKinematic = true;
            balls[i].rigidbody.transform.position = startingPositions[i].position;
        }
    }

    // Called when the showdifficulty is over, let the game start.
    public override void startPuzzle() {
        foreach (GameObject ball in balls) {
            ball.rigidbody.isKinematic = false;
        }
    }


    void Start() {
        _spots = new List<SpotTheDogSpot>(FindObjectsOfType(typeof(SpotTheDogSpot)) as SpotTheDogSpot[]);

        resetPuzzle();
    }
	
    void Update() {

        // If the timer is -10 (the special animation hasn't even started running), reset position of puzzle balls so the user isn't annoyed
        if (_selectDifficulty == null || _selectDifficulty.PuzzleTimer() == -10) {
            // This could be a variable that gets set when balls are dropped "wrongly" - when it gets set, reset puzzles only once
            for (int i = 0; i < balls.Count; i++) {
                if (balls[i].rigidbody.isKinematic) {
                    balls[i].rigidbody.transform.position = startingPositions[i].position;
                }
            }
        } else if (GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level) {
            // if music (or anything) pauses while balls are falling, stop balls from falling
            for (int i = 0; i < balls.Count; i++) {
                balls[i].rigidbody.isKinematic = true;
            }
        } else if (balls[0].rigidbody.isKinematic) {
            for (int i = 0; i < balls.Count; i++) {
                balls[i].rigidbody.isKinematic = false;
            }
        }
    }

    public void checkSolution() {

        Debug.Log("checkSolution");
        bool solved = true;

        // Solved means every spot holds a collider; it does not check which ball is where.
        for (int i = 0; i < _spots.Count; i++) {
            if (_spots[i]._currentCollider == null) {
                solved = false;
                break;
            }
        }

        // All balls in right place. SOLVED
        if (solved) {
            queueLevelComplete(2);
        }



    }

}
