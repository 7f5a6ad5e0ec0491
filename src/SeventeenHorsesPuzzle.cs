using UnityEngine;

public class SeventeenHorsesPuzzle : PuzzleBase {

	public ParticleSystem victoryFanfare;

	public SeventeenHorsesPaddock mainPaddock;
	public SeventeenHorsesPaddock[] otherPaddocks;

	public bool _solutionIsValid;
	public bool _blackHorseInMainPaddock;

	public void Start() {
		_solutionIsValid = false;
		_blackHorseInMainPaddock = false;
	}

	public void Update() {
		// Check if the puzzle is solved
		bool blackHorseInMainPaddock = mainPaddock.horseCount() == 1;

		if(blackHorseInMainPaddock) {
			// Check for any horse in the other paddocks
			bool foundHorses = false;
			foreach(SeventeenHorsesPaddock paddock in otherPaddocks) {
				if(paddock.horseCount() > 0) {
					foundHorses = true;
					break;
				}
			}

			// No more horses out there?
			// Then the solution is valid until black horse in main paddock is left
			if(!foundHorses) {
				_solutionIsValid = true;
			}
		}
		else {
			// But if it is left then it isn't yet solved
			if(_blackHorseInMainPaddock) {
				bool isSolved = true;
				foreach(SeventeenHorsesPaddock paddock in otherPaddocks) {
					// Every other paddock must hold exactly its solutionHorseCount.
					if(paddock.horseCount() != paddock.solutionHorseCount) {
						isSolved = false;
						break;
					}
				}

				if(isSolved) {
					queueLevelComplete(2);
				}
			}

			_solutionIsValid = false;
		}		

		// Kept for the next frame, so that frame can detect the horse leaving.
		_blackHorseInMainPaddock = blackHorseInMainPaddock;
	}
}
