/*
 * Adds up six button presses and grants access only when the total is 21. Any other total shows
 * the denied state, and after 1.5 seconds everything is cleared for another try. A button whose
 * amount is 9 adds a tilt-dependent value instead: 6 when the device is held in a particular
 * landscape tilt, otherwise 9.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpyPhonePuzzle : PuzzleBase {
	
	public ParticleSystem victoryEffect;
	public Material _onMaterial;
	public Material _offMaterial;
	public GameObject _denied;
	public GameObject _granted;
	public TextMesh _totalText;

	private List<SpyPhoneButton> _buttons;

	private int _numOfButtons;
	private int _total;
	private bool _failed;
	private float _failedTimer;
	
	private bool _solved;
	private bool _showGUI;

	public TMPro.TextMeshProUGUI _input;
	public TMPro.TextMeshProUGUI _Screen;
	public TMPro.TextMeshProUGUI _Acceleration;
	public TMPro.TextMeshProUGUI _answer;
	
	public void onButtonMouseUp(SpyPhoneButton button)
	{
		if (_failed) {
			return;
		}
		
		_numOfButtons++;
		if (button._amount == 9) {
			_total += GetNumber();
		} else {
			_total += button._amount;
		}
		
		_totalText.text = _total.ToString ();
		
		// Buttons latch on, so this is reached after six distinct buttons.
		if (_numOfButtons == 6) {
			checkSolution();
		}
	}

	private void Start () {
		_buttons = new List<SpyPhoneButton> (FindObjectsOfType(typeof(SpyPhoneButton)) as SpyPhoneButton[]);
		
		_failed = false;
		victoryEffect.enableEmission = false;
		_showGUI = true;
		_denied.renderer.enabled = false;
		_granted.renderer.enabled = false;

		_totalText.text = _total.ToString ();
	}

	private void Update () {
		if (_failed) {
			// _failedTimer is set in checkSolution and zeroed by Reset, so Reset runs once per
			// failure.
			if(_failedTimer != 0 && Time.time - _failedTimer > 1.5f) {
				Reset ();
			}
		}
	}

	private int GetNumber() {
		// LandscapeLeft needs x in (-0.4, 0.4) and y in (0.3, 1.0); LandscapeRight mirrors y to
		// (-1.0, -0.3). Every other orientation always yields 9.
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
			if(Input.acceleration.x < 0.4f) {
				if(Input.acceleration.x > -0.4f) {
					if(Input.acceleration.y < 1.0f) {
						if(Input.acceleration.y > 0.3f) {
							return 6;
						}
					}
				}
			}
		} else if (Screen.orientation == ScreenOrientation.LandscapeRight) {
			if(Input.acceleration.x < 0.4f) {
				if(Input.acceleration.x > -0.4f) {
					if(Input.acceleration.y < -0.3f) {
						if(Input.acceleration.y > -1.0f) {
							return 6;
						}
					}
				}
			}
		}
		
		return 9;
	}
	
	private void checkSolution()
	{
		bool result = false;
		
		if (_total == 21) {
			result = true;
		} else {
			_failedTimer = Time.time;
			_failed = true;
		}
		_solved = result;
		
		if (result && !_failed) {
			queueLevelComplete (2.0f);
			_granted.renderer.enabled = true;
			_granted.audio.Play ();
			// After success the screen orientation is released from its lock.
			Screen.orientation = ScreenOrientation.AutoRotation;
		} else {
			victoryEffect.enableEmission = false;
			_denied.renderer.enabled = true;
			_denied.audio.Play ();
		}
	}
	
	private void Reset()
	{
		foreach (SpyPhoneButton button in _buttons) {
			button.Reset();
		}
		_denied.renderer.enabled = false;
		_granted.renderer.enabled = false;
		
		_numOfButtons = 0;
		_total = 0;
		_failedTimer = 0;
		_failed = false;

		_totalText.text = _total.ToString ();
	}

	public void OnEnable() {
		_showGUI = true;
	}

	public void OnDisable() {
		_showGUI = false;
	}

	public bool IsSolved()
	{
		return _solved;
	}

	public bool Failed()
	{
		return _failed;
	}
}
