/*
 * Implements one six-position dial of the safe puzzle. While the mouse is held down, the solver
 * turns the dial. On release, Update eases it to the nearest multiple of 60 degrees and then asks
 * the solver to recompute the totals. _numbers holds the six values printed on the dial, and
 * GetNumberAtIndex returns the value currently lined up with a given total column. A click sound
 * plays each time the dial enters a different 60-degree sector.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrackTheSafeDial : MonoBehaviour
{
	public List<int> _numbers;
	
	private CrackTheSafeSolver _solver;
	private bool _rotateToAngle = false;
	private int _index;
	private int _soundIndex;
	private float targetAngle;
	
	public void OnMouseDown()
	{
		_solver.onDialMouseDown(this);
		_rotateToAngle = false;
	}
	
	public void OnMouseUp()
	{
		_solver.onDialMouseUp(this);
		_index = GetClosestIndex();
		// DeltaAngle gives the shortest signed turn. At 350 degrees, for example, GetClosestIndex
		// returns 0 and the target becomes 350 + 10 = 360, not a long swing back.
		targetAngle = transform.localEulerAngles.y + Mathf.DeltaAngle(transform.localEulerAngles.y, _index * 60.0f);
		_rotateToAngle = true;
	}
	
	public void Start()
	{
		_solver = FindObjectOfType(typeof(CrackTheSafeSolver)) as CrackTheSafeSolver;
	}	
	
	private void Update()
	{	
		if(_rotateToAngle)
		{
			// Each frame the Lerp covers a fraction 5*deltaTime of the remaining gap, so the dial
			// slows as it nears the target. The 0.5-degree test then snaps it exactly into place.
			float time = 5.0f * Time.deltaTime;
			Vector3 newAngles = transform.localEulerAngles;
			newAngles.y = Mathf.Lerp(transform.localEulerAngles.y, targetAngle, time);
			transform.localEulerAngles = newAngles;
			
			if(Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, targetAngle)) < 0.5f)
			{
				newAngles.y = targetAngle;
				transform.localEulerAngles = newAngles;
				
				_solver.updateTotals();
				
				audio.Play();
				_rotateToAngle = false;
			}
		}
		
		// This is the sector the dial is currently in; an angle of 130 gives sector 2.
		int newSoundIndex = (int)(transform.localEulerAngles.y % 360.0f/60.0f) % 6;
		if(newSoundIndex != _soundIndex)
		{
			audio.Play();
			_soundIndex = newSoundIndex;
		}
	}
	
	public void randomiseDial()
	{
		// The integer Range gives -5 to 4, so the turn is a whole multiple of 60 degrees and the
		// dial stays aligned to a position.
		transform.Rotate(-Vector3.up, Random.Range(-5,5) * 60.0f);
		_index = GetClosestIndex();
		_soundIndex = _index;
	}
	
	private int GetClosestIndex()
	{
		float rotation = transform.localEulerAngles.y;
		// Starts from the floor sector, then rounds to the nearer of it and the next one. At 100
		// degrees, sector 1 is 40 away and 120 is 20 away, so the index becomes 2; a tie keeps the
		// floor.
		int index = (int)(transform.localEulerAngles.y % 360.0f/60.0f) % 6;
		
		if(rotation != 0)
		{
			float nextMidPoint = Mathf.Abs(Mathf.DeltaAngle(rotation, (index + 1)%6 * 60.0f));
			float curMidPoint = Mathf.Abs(Mathf.DeltaAngle(rotation, index%6 * 60.0f));
			if(nextMidPoint < curMidPoint)
			{
				index = (index + 1)%6;
			}
			else if(nextMidPoint > curMidPoint)
	  		{
				index = index%6;
			}
	  	}
		return index;
	}
	
	public int GetNumberAtIndex(int index)
	{
		// Adding 6 keeps the result non-negative. With the dial at index 2, column 0 reads
		// _numbers[4].
		int numberIndex = (index + (6-_index))%6;
		return _numbers[numberIndex];
	}
}
