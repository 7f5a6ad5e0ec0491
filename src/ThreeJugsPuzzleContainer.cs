/*
 * Tracks an integer fill level for one jug and animates its liquid transform to match. pourInto
 * moves liquid into another jug up to that jug's capacity, and Update notices the level change and
 * SmoothDamps the liquid's height toward the new fill ratio. Start must run first, because it
 * records the full height and the base position that every later frame uses.
 */
using UnityEngine;

public class ThreeJugsPuzzleContainer : MonoBehaviour 
{
	public int capacity;
	public int level = 0;
	public Transform _liquid = null;

	// Animation
	private Vector3 _startPos;
	private float _originalScale;
	private Vector3 _finalScale;
	private bool _animating = false;
	private Vector3 _velocity = Vector3.zero;
	private int _previousLevel = -1;


	public void pourInto(ThreeJugsPuzzleContainer c) 
	{
		int previousLevel = c.level;

		int spaceRemaining = c.capacity - c.level;

		// A positive leftOver means the target would overflow: pouring 8 into a jug with capacity
		// 5 and level 3 fills it to 5 and leaves 6 here.
		int leftOver = this.level - spaceRemaining;

		if ( leftOver <= 0)
		{
			c.level += this.level;
			this.level = 0;
		}
		else
		{
			c.level += spaceRemaining;
			this.level = leftOver;
		}

		if (previousLevel != c.level)
		{
			audio.Play();
		}
			
	}

	// Use this for initialization
	public void Start () 
	{
		_startPos = _liquid.localPosition;
		_originalScale = _liquid.localScale.y;

		float ratio = (float)level/(float)capacity;
		_liquid.localScale = new Vector3(_liquid.localScale.x, _originalScale * ratio, _liquid.localScale.z);
		// Lowering y by half the lost height keeps the liquid's bottom edge in place as its scale
		// shrinks.
		_liquid.localPosition = new Vector3(0.0f, _startPos.y - (_originalScale - _liquid.localScale.y) * 0.5f, -1.0f);

		_previousLevel = level;
	}
	
	public void StartAnimation()
	{
		_previousLevel = level;

		float ratio = (float)level/(float)capacity;
		_finalScale = new Vector3(_liquid.localScale.x, _originalScale * ratio, _liquid.localScale.z);
		_animating = true;
	}

	// Update is called once per frame
	public void Update () 
	{		
		if ( _previousLevel != level)
		{
			StartAnimation();
		}

		if (_animating)
		{
			_liquid.localScale = Vector3.SmoothDamp(_liquid.localScale, _finalScale, ref _velocity, 0.75f);
			_liquid.localPosition = new Vector3(0.0f, _startPos.y - (_originalScale - _liquid.localScale.y) * 0.5f, -1.0f);

		}
	}
}
