/*
 * Slides this object along x between startingAnimationX and 0 with a UITweens component, and
 * exposes its state so callers can ignore input while it moves. StartAnimationIn or
 * StartAnimationOut sets the state, configures the tween and stores one callback. Update then
 * copies the tween value into localPosition.x each frame, snaps to the end position, returns to
 * Idle and fires the callback.
 */
using UnityEngine;

public class UISlidingPanel : MonoBehaviour
{
	public enum SlidingAnimationState
	{
		Idle = 0,
		In,
		Out,
	};

	private SlidingAnimationState animState = SlidingAnimationState.Idle;

	private UITweens _slidingAnimation;

	/// <summary>
	/// The x position used off screen; the default of -1000 places the panel to the left of its
	/// resting x of 0.
	/// </summary>
	public float startingAnimationX = -1000;

	void Awake()
	{
		// Also created lazily in StartAnimationIn and StartAnimationOut in case either is called
		// before Awake.
		if(_slidingAnimation == null)
		{
			_slidingAnimation = gameObject.AddComponent<UITweens>();
		}
	}

	public SlidingAnimationState GetState()
	{
		return animState;
	}

	public delegate void SlideOutCallback();
	public event SlideOutCallback slideOutCallback;

	public delegate void SlideInCallback();
	public event SlideInCallback slideInCallback;

	/// <summary>
	/// Jumps to startingAnimationX and tweens over 0.6 seconds. Assigning the event replaces any
	/// earlier callback, and a null callback clears it.
	/// </summary>
	public void StartAnimationIn(SlideInCallback callback = null)
	{
		animState = SlidingAnimationState.In;
		if(_slidingAnimation == null)
		{
			_slidingAnimation = gameObject.AddComponent<UITweens>();
		}

		_slidingAnimation.SetAnimation(UITweens.AnimationEaseType.QuadEaseOut,
		                               startingAnimationX,
		                               -startingAnimationX,
		                               0.6f);
		slideInCallback = callback;

		Vector3 newPos = transform.localPosition;
		newPos.x = startingAnimationX;
		transform.localPosition = newPos;

		if(audio && GameManager.instance && GameManager.instance.sfxSource)
		{
			GameManager.instance.sfxSource.PlayOneShot(audio.clip);
		}
	}

	/// <summary>
	/// Starts from the current x, so a slide interrupted partway leaves without jumping, and it
	/// runs over one second.
	/// </summary>
	public void StartAnimationOut(SlideOutCallback callback = null)
	{
		animState = SlidingAnimationState.Out;
		if(_slidingAnimation == null)
		{
			_slidingAnimation = gameObject.AddComponent<UITweens>();
		}

		_slidingAnimation.SetAnimation(UITweens.AnimationEaseType.BackEaseOut,
	                               transform.localPosition.x,
	                               startingAnimationX,
		                               1);

		if(audio && GameManager.instance && GameManager.instance.sfxSource)
		{
			GameManager.instance.sfxSource.PlayOneShot(audio.clip);
		}

		slideOutCallback = callback;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (animState != SlidingAnimationState.Idle)
		{
			Vector3 newPos = transform.localPosition;

			if(animState == SlidingAnimationState.In)
			{
				newPos.x = _slidingAnimation.GetDelta();

				
				// Stops at whichever comes first, x reaching 0 or the tween ending, and snaps to
				// exactly 0.
				if(newPos.x >= 0 || _slidingAnimation.IsEnded())
				{
					newPos.x = 0;
					animState = SlidingAnimationState.Idle;
					
					if(slideInCallback != null)
					{
						slideInCallback();
					}
				}
			}
			else if(animState == SlidingAnimationState.Out)
			{
				newPos.x = _slidingAnimation.GetDelta();

				// Snaps to startingAnimationX once x passes it or the tween ends.
				if(newPos.x < startingAnimationX || _slidingAnimation.IsEnded())
				{
					newPos.x = startingAnimationX;

					animState = SlidingAnimationState.Idle;
					
					if(slideOutCallback != null)
					{
						slideOutCallback();
					}
				}
			}

			transform.localPosition = newPos;
		}
	}
}
