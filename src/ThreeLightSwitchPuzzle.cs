/*
 * Runs a switch-timing puzzle. The first two different switches clicked become the tracked pair,
 * clicking any third switch fails, and once both are on a timer starts. After that, a click on
 * either one fails unless more than 15 seconds have passed and the click turned the switch off.
 * The on-screen button checks the result, which passes when nothing failed and the pair ended in
 * different states.
 */
using UnityEngine;

public class ThreeLightSwitchPuzzle : PuzzleBase
{
	public ParticleSystem victoryEffect;
	public Texture2D atticBtn;
	public Material _onMaterial;
	public Material _offMaterial;
	private ThreeLightSwitch _firstSwitch;
	private ThreeLightSwitch _secondSwitch;
	public GUIText _failedText;
	private float _startToWaitTime;
	private bool _failed;
	private bool _solved;
	private bool _showGUI;
	
	void OnGUI()
	{
		if(_showGUI)
		{
			if(GUI.Button(new Rect(300, 630, 512, 105), atticBtn, string.Empty))
			{
				checkSolution();
			}
		}
	}
	
	public void onSwitchMouseUp(ThreeLightSwitch light)
	{
		if(_failed)
		{
			return;
		}
		
		// The first click fills _firstSwitch, and a later click fills _secondSwitch only when it
		// is a different switch.
		if(_firstSwitch == null)
		{
			_firstSwitch = light;
		}
		else if(_secondSwitch == null && _firstSwitch != light)
		{
			_secondSwitch = light;
		}

		if(_firstSwitch != null && _secondSwitch != null)
		{
			if(light != _firstSwitch && light != _secondSwitch)
			{
				_failed = true;
				return;
			}

			// A start time of zero means the timer has not started yet.
			if(_startToWaitTime == 0)
			{
				if(_firstSwitch._switchOn && _secondSwitch._switchOn)
				{
					if(light == _firstSwitch || light == _secondSwitch)
					{
						_startToWaitTime = Time.time;
					}
				}
			}
			else
			{
				if(Time.time - _startToWaitTime > 15.0f)
				{
					if(light._switchOn)
					{
						_failed = true;
					}
				}
				else
				{
					_failed = true;
				}
			}
		}
	}
	
	// Use this for initialization
	void Start()
	{
		_failed = false;
		_failedText.enabled = false;
		_startToWaitTime = 0.0f;
		victoryEffect.enableEmission = false;
		_showGUI = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (GameManager.instance.gameState == GameManager.GameState.GameState_Menu)
			this._showGUI = false;
		else
			this._showGUI = true;
	}
	
	private void checkSolution()
	{
		bool check = false;

		if(!_failed)
		{
			// If the timer was never started this compares against time zero, so a press at 20
			// seconds passes this test.
			if(Time.time - _startToWaitTime > 15.0f)
			{
				if(_firstSwitch != null && _secondSwitch != null)
				{
					if(_firstSwitch._switchOn != _secondSwitch._switchOn)
					{
						check = true;
					}
				}
			}
		}

		_solved = check;
		
		if(check && !_failed)
		{
			queueLevelComplete(2.0f);
		}
		else
		{
			victoryEffect.enableEmission = false;
		}
		
		// The failure text shows whenever this check does not pass.
		_failedText.enabled = !_solved;
	}
	
	public void OnEnable()
	{
		_showGUI = true;
	}
	
	public void OnDisable()
	{
		_showGUI = false;
	}
	
	public bool IsSolved()
	{
		return _solved;
	}
}
