/*
 * A clickable switch that does nothing once the puzzle is solved. Otherwise it toggles its state,
 * plays its audio if present, swaps to the puzzle's on or off material and reports the click to
 * the puzzle.
 */
using UnityEngine;

public class ThreeLightSwitch : MonoBehaviour
{
	private ThreeLightSwitchPuzzle _puzzle;
	public bool _switchOn;
	
	// Use this for initialization
	void Start()
	{
		_switchOn = false;
		_puzzle = FindObjectOfType(typeof(ThreeLightSwitchPuzzle)) as ThreeLightSwitchPuzzle;
	}
	
	public void OnMouseUp()
	{
		if(_puzzle.IsSolved())
		{
			return;
		}

		if(audio)
		{
			audio.Play();
		}

		_switchOn = !_switchOn;
		
		if(!_switchOn)
		{
			renderer.material = _puzzle._offMaterial;
		}
		else
		{
			renderer.material = _puzzle._onMaterial;
		}
		
		// The puzzle reads _switchOn, so the toggle must happen before this call.
		_puzzle.onSwitchMouseUp(this);
	}
	
	// Update is called once per frame
	void Update()
	{

	}
}
