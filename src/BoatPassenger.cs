/*
 * A boat-puzzle passenger that holds its kind, size, pilot flag and position state, and passes
 * clicks to the scene's BoatPuzzleSolver. StartPulse makes it grow and shrink for 0.8 seconds; a
 * click cancels any pulse and restores the original scale first.
 */
using UnityEngine;

public class BoatPassenger : MonoBehaviour {
	public enum PassengerType {Wolf = 0,
							   Goat = 1,
							   Cabbage = 2,
							   Man = 3,
							   Cannibal = 4,
							   Missionary = 5,
							   Centaur = 6,
							   Minotaur = 7,

							   Man01 = 8,
							   Man02 = 9,
							   Man03 = 10,
							   Man04 = 11,
							   Man05 = 12,
							   Woman01 = 13,
							   Woman02 = 14,
							   Woman03 = 15,
							   Woman04 = 16,
							   Woman05 = 17}
	public enum State {AtStart, OnBoat, AtDestination};
	public PassengerType type;
	public int size;
	public bool pilot;
	public State state;

	public Transform startPosition;
	public Transform endPosition;

	public AudioClip boatEnter;
	public AudioClip boatExit;

	BoatPuzzleSolver _solver;

	float pulseTimer;
	bool expanding = true;
	Vector3 originalScale;
	Vector3 targetScale;
	Vector3 currentVel;
	Vector3 currentVel2;

	public void OnMouseUpAsButton()
	{
		if(pulseTimer > 0)
		{
			pulseTimer = 0;
			transform.localScale = originalScale;
		}
		_solver.onPassengerTouched(this);
	}
	
	// Use this for initialization
	public void Start () {
		_solver = FindObjectOfType(typeof(BoatPuzzleSolver)) as BoatPuzzleSolver;
		state = State.AtStart;
		renderer.material.renderQueue = 4000;
		originalScale = transform.localScale;
		targetScale = originalScale * 1.35f;
	}

	public void StartPulse()
	{
		// A pulse that is already running is not restarted.
		if(pulseTimer == 0)
			{
				pulseTimer = .8f;
				expanding = true;
			}
	}

	void Update()
	{
		if(pulseTimer > 0)
		{
			float smoothTime = .1f;

			pulseTimer -= Time.deltaTime;
			// SmoothDamp eases toward 1.35 times the original scale or back to it, and the
			// direction flips once the damping velocity drops below 0.1, near the end of each leg.
			if(expanding)
				{
					transform.localScale = Vector3.SmoothDamp(transform.localScale, targetScale, ref currentVel, smoothTime);
					if(currentVel.magnitude < .1f)
						expanding = !expanding;
				}
			else
				{
					transform.localScale = Vector3.SmoothDamp(transform.localScale, originalScale, ref currentVel, smoothTime);
					if(currentVel.magnitude < .1f)
						expanding = !expanding;
				}	
		}
		else if(pulseTimer < 0)
		{
			pulseTimer = 0;
			transform.localScale = originalScale;
		}
	}
}
