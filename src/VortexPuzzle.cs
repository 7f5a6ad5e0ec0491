using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a timed puzzle in which balls must reach an end zone on a rotating base. The OnGUI
/// difficulty buttons reset the balls, start a 180, 120 or 60 s countdown and set the base's
/// rotation rate and the field's spin. Update counts down, queues failure at zero and, like
/// FixedUpdate, rotates circleBase. checkSolution runs when a ball enters the end zone; once every
/// ball reports InZone, it freezes the balls and queues completion. Between rounds, kinematic balls
/// are held at their starting positions.
/// </summary>
public class VortexPuzzle : PuzzleBase {

	public ParticleSystem victoryEffect; 
	public Texture2D easyBtn; 
	public Texture2D mediumBtn; 
	public Texture2D hardBtn; 
	public Texture2D TimerBG; 
	public GUIStyle timerStyle; 
	public GUIStyle timerText; 
	
	public List<GameObject> balls; 
	public List<Transform> startingPositions; 
	public GameObject circleBase;
	/// <summary>
	/// -10 marks that no round is running; resetPuzzle sets it, and OnGUI, Update and FixedUpdate
	/// test for it.
	/// </summary>
	private float _puzzleTimer = -10.0f; 
	
	public VortexField field; 
	private float _rotateRate = 10.0f; 

    private void OnGUI()
    {
        // The buttons show only during the level state, or always when there is no GameManager.
        if (GameManager.instance == null || GameManager.instance.gameState == GameManager.GameState.GameState_Level)
        {
            float buttonWidth = 150.0f;
            float buttonHeight = 75.0f;

            float timerLabelWidth = 200.0f;
            float diffHorj = -85;
            // With width 150, the buttons start at W/2 - 332.5, W/2 - 160 and W/2 + 12.5, which
            // leaves 22.5 between them, all shifted left by diffHorj.
            if (GUI.Button(
                new Rect(Screen.width / 2f - buttonWidth * 1.65f + diffHorj, Screen.height - buttonHeight * 1.2f, buttonWidth, buttonHeight), easyBtn, string.Empty))
            {
                // The order matters: resetPuzzle makes the balls kinematic and moves them home,
                // then resetTimer releases them and starts the countdown.
                resetPuzzle();
                resetTimer(180);
                _rotateRate = 1.0f;
                field.SpinForce = 0.75f;
                if (GameManager.instance)
                {
                    GameManager.instance.CurrentDifficultyLevel = 0;
                }
            }
            if (GUI.Button(
                new Rect(Screen.width / 2f - buttonWidth * 0.5f + diffHorj, Screen.height - buttonHeight * 1.2f, buttonWidth, buttonHeight), mediumBtn, string.Empty))
            {
                resetPuzzle();
                resetTimer(120);
                _rotateRate = 2.50f;
                field.SpinForce = 3.0f;
                if (GameManager.instance)
                {
                    GameManager.instance.CurrentDifficultyLevel = 1;
                }
            }
            if (GUI.Button(
                new Rect(Screen.width / 2f + buttonWidth * 0.65f + diffHorj, Screen.height - buttonHeight * 1.2f, buttonWidth, buttonHeight), hardBtn, string.Empty))
            {
                resetPuzzle();
                resetTimer(60);
                _rotateRate = 5.0f;
                field.SpinForce = 5.00f;
                if (GameManager.instance)
                {
                    GameManager.instance.CurrentDifficultyLevel = 2;
                }
            }
            // Timer
            if (_puzzleTimer > -10.0f)
            {
                GUI.Label(
                    new Rect(Screen.width - timerLabelWidth * 1.9f, Screen.height - 90.0f, timerLabelWidth, 72.0f), "TIME\nLEFT", timerText);
            }
            else
            {

                GUI.Label(
                new Rect(Screen.width - timerLabelWidth * 1.5f, Screen.height - 90.0f, timerLabelWidth, 72.0f), "SELECT DIFFICULTY \nTO START", timerText);
            }
        }
    }

	private void resetPuzzle()
	{
		victoryEffect.enableEmission = false; 
		_puzzleTimer = -10; 
		for(int i = 0; i < balls.Count; i++)
		{
			// The ball is made kinematic before it is moved so physics does not carry it on;
			// startingPositions needs at least as many entries as balls.
			balls[i].rigidbody.isKinematic = true; 
			balls[i].rigidbody.transform.position = startingPositions[i].position; 
		}
	}
	
	private void resetTimer(int seconds)
	{
		_puzzleTimer = seconds; 
		foreach(GameObject ball in balls)
		{
			ball.rigidbody.isKinematic = false; 
		}
	}
	public void OnEnable(){
	}

	public void OnDisable(){
		
	}
	
	void Start () {
	victoryEffect.enableEmission = false; 
	}
	
	// Update is called once per frame
	void Update () 
	{
		// An exact comparison with -10 works because the sentinel is only ever assigned, and the
		// countdown stops at zero.
		if(_puzzleTimer != -10.0f &&
            (GameManager.instance == null || GameManager.instance.gameState == GameManager.GameState.GameState_Level))
        {
            _puzzleTimer -= Time.deltaTime;

            if (_puzzleTimer <= 0.0f)
            {
                // Clamping to zero keeps the value off the sentinel, so the round still counts as
                // running.
                _puzzleTimer = 0.0f;
                queueLevelFailed(3.0f, true);
            }
            if (circleBase)
            {
                circleBase.transform.Rotate(0, 0, (_rotateRate * Time.deltaTime));
            }
		}
		else 
		{
			// Kinematic balls are pinned to their starting positions on every frame until a round
			// releases them.
			for(int i = 0; i < balls.Count; i++)
			{
                if (balls[i].rigidbody.isKinematic)
                {
                    balls[i].rigidbody.transform.position = startingPositions[i].position;
                }
			}
		}
	}

	void FixedUpdate() {
		// Time.deltaTime inside FixedUpdate returns the fixed step, so this adds per-physics-step
		// turning to the per-frame turning in Update.
		if(_puzzleTimer != -10.0f){
            if (GameManager.instance == null || GameManager.instance.gameState == GameManager.GameState.GameState_Level)
            {
                if (circleBase)
                {
                    circleBase.transform.Rotate(0, 0, (_rotateRate * Time.deltaTime));
                }
            }
		}
	}
	public void checkSolution()
	{
		bool solved = true; 
		// Every ball must be in the zone; a ball entering while another is still out leaves solved
		// false.
		for(int i = 0; i < balls.Count; i++)
		{
			if(balls[i].GetComponent<VortexBall>().InZone == false)
			{
				solved = false;
			}
		}

		if(solved)
		{
			for(int i = 0; i < balls.Count; i++)
			{
				balls[i].rigidbody.isKinematic = true;
			}
			queueLevelComplete(2.0f);
		}
		else
		{
			// A failed check keeps the victory effect switched off.
			victoryEffect.enableEmission = false; 
		}
	}
}
