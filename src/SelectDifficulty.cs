/*
 * Runs a puzzle countdown shown as m:ss and hides its canvas outside the level state. It forwards
 * difficulty and timer resets to the wrapped puzzle.
 */
using UnityEngine;

public class SelectDifficulty : PuzzleBase {
	public TMPro.TextMeshProUGUI _timerText;
	public AudioClip timerBlip;
	public PuzzleBase _puzzle;
	public GameObject _Canvas;
	
	/// <summary>
	/// -10 marks the timer as not started, and Update skips counting until resetTimer sets a real
	/// value.
	/// </summary>
	private float _puzzleTimer = -10f;
	public int countDownTime = 10;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level){
			_Canvas.SetActive(false);
			return;
		}
		
		_Canvas.SetActive(true);
		
		if(_puzzleTimer != -10f){
			_puzzleTimer -= Time.deltaTime;
			
			// A blip plays whenever the floored time differs from countDownTime. For example, at
			// 9.98 the floor is 9, which differs from the reset value 10, so one blip plays and 9
			// is stored.
			if(_puzzleTimer <= 10f && Mathf.FloorToInt(_puzzleTimer) != countDownTime && GameManager.instance){
				GameManager.instance.sfxSource.PlayOneShot(timerBlip);
				countDownTime = Mathf.FloorToInt(_puzzleTimer);
			}
			
			if(_timerText){
				_timerText.text = SecondsToString(Mathf.CeilToInt(_puzzleTimer));
			}
			
			// The timer is clamped at zero, then the level failure is queued.
			if(_puzzleTimer <= 0f){
				_puzzleTimer = 0f;
				queueLevelFailed(3f, true);
			}
		}
	}
	
	/// <summary>
	/// For example, 75 gives 1:15 and 9 gives 0:09.
	/// </summary>
	public static string SecondsToString(int sec){
		int minutes = sec / 60;
		int seconds = sec % 60;
		return string.Format("{0:0}:{1:00}", minutes, seconds);
	}
	
	public void resetPuzzle(int difficulty){
		if(GameManager.instance){
			GameManager.instance.CurrentDifficultyLevel = difficulty;
		}
		
		if(_puzzle){
			_puzzle.resetPuzzle();
		}
	}
	
	public void resetTimer(int seconds){
		_puzzleTimer = seconds;
		countDownTime = 10;
		
		if(_puzzle){
			_puzzle.startPuzzle();
		}
	}
	
	public float PuzzleTimer(){
		return _puzzleTimer;
	}
}
