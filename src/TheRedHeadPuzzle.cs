/*
 * Keeps three ages, each starting at 1, adjusted by buttons and clamped to 1..99, and shows them
 * on matching labels. Submitting completes the level only for ages 2, 2 and 9. Update re-activates
 * the first speech bubble whenever it is hidden during the level state, or when no game manager
 * exists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TheRedHeadPuzzle : PuzzleBase {

	private List<int> _ages;

	public List<TMPro.TextMeshProUGUI> _numbers;

	public GameObject firstSpeechBubble;

	private void Start() {
		_ages = new List<int>();
		_ages.Add (1);
		_ages.Add (1);
		_ages.Add (1);
		UpdateNumbers ();
	}

	public void UpdateNumbers() {
		// Label i shows age i, so _numbers must not hold more than three entries.
		for (int i = 0; i < _numbers.Count; i++) {
			_numbers[i].text = _ages[i].ToString ();
		}
	}

	public void AddFirstChildAge(int age) {
		int curr = 0;
		_ages [curr] += age;
		// For example, 98 + 5 gives 103, clamped to 99; 1 - 1 gives 0, clamped to 1.
		_ages [curr] = Mathf.Clamp (_ages [curr], 1, 99);
		UpdateNumbers();
	}

	public void AddSecondChildAge(int age) {
		int curr = 1;
		_ages [curr] += age;
		_ages [curr] = Mathf.Clamp (_ages [curr], 1, 99);
		UpdateNumbers();
	}

	public void AddThirdChildAge(int age) {
		int curr = 2;
		_ages [curr] += age;
		_ages [curr] = Mathf.Clamp (_ages [curr], 1, 99);
		UpdateNumbers();
	}

	public void AddAge(int age, int index) {
		// An index past the last age is ignored, but the labels are still refreshed.
		if (index < _ages.Count) {
			_ages [index] += age;
			_ages [index] = Mathf.Clamp (_ages [index], 1, 99);
		}
		UpdateNumbers();
	}

	public void checkSolution()
	{
		if (_ages [0] == 2 && _ages [1] == 2 && _ages [2] == 9) {
			queueLevelComplete (3.0f);
		} else {
			queueLevelFailed(3.0f, false);
		}
	}

	private void Update() {
		if (!firstSpeechBubble.activeInHierarchy) {
			if (GameManager.instance == null || GameManager.instance.gameState == GameManager.GameState.GameState_Level) {
				firstSpeechBubble.SetActive (true);
			}
		}
	}
}
