/*
 * A one-shot switch: the first click plays its sound, shows the on material and reports to the
 * puzzle. Later clicks are ignored until Reset, and all clicks are ignored once the puzzle is
 * solved or showing a failure.
 */
using UnityEngine;

public class SpyPhoneButton : MonoBehaviour {

	private SpyPhonePuzzle _puzzle;
	public bool _switchOn;
	public int _amount;

	private void Start () {
		_switchOn = false;
		_puzzle = FindObjectOfType(typeof(SpyPhonePuzzle)) as SpyPhonePuzzle;
	}

	public void OnMouseUp()
	{
		if (_puzzle.IsSolved()) {
			return;
		}
		if (_puzzle.Failed ()) {
			return;
		}
		if (_switchOn) {
			return;
		}
		
		if (audio) {
			audio.Play();
		}
		
		_switchOn = true;
		renderer.material = _puzzle._onMaterial;
		
		_puzzle.onButtonMouseUp (this);
	}
	
	public void Reset()
	{
		_switchOn = false;
		renderer.material = _puzzle._offMaterial;
	}

	private void Update () {
	
	}
}
