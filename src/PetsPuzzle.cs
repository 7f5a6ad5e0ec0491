/*
 * Holds a numeric answer that buttons raise or lower. Update keeps the answer at least 1 and
 * displays it. Submitting queues completion when the answer matches correctAnswer, or failure
 * otherwise.
 */
using UnityEngine;

public class PetsPuzzle : PuzzleBase {
	
	public ParticleSystem victoryEffect;

	public int currentAnswer = 1;
	public int correctAnswer;
	public TextMesh answerText;

	private void Start() {
		currentAnswer = 1;
		victoryEffect.enableEmission = false;
	}

	public void checkSolution()
	{
		if (currentAnswer == correctAnswer) {
			queueLevelComplete (4.0f);
		} else {
			queueLevelFailed (3.0f, false);
			victoryEffect.enableEmission = false;
		}
	}

	private void Update() {
		if (currentAnswer < 1) {
			currentAnswer = 1;
		}
		answerText.text = currentAnswer.ToString();
	}
}
