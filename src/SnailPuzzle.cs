/*
 * Queues level completion only when checkAnswer receives exactly 16; the pause, resume and hide
 * calls toggle puzzleUI.
 */
using UnityEngine;


public class SnailPuzzle : PuzzleBase {

	public ParticleSystem victoryFanfare;
	public GameObject puzzleUI;

	public void checkAnswer(int answer) {
		if(answer == 16) {
			queueLevelComplete(2f);
		}
	}

	public void gameWasPaused() {
		puzzleUI.SetActive(false);
	}

	public void gameWasResumed() {
		puzzleUI.SetActive(true);
	}

	public void hidePuzzle() {
		puzzleUI.SetActive(false);
	}
}
