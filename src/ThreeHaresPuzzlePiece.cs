/*
 * Moves one puzzle piece with touch gestures. Pan gestures shift a target position in the
 * horizontal plane, and rotate gestures queue a turn about the world up axis. Update eases the
 * piece toward that target and applies the queued turn. Start finds the shared solver, and Update
 * does nothing once that solver reports solved.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class ThreeHaresPuzzlePiece : MonoBehaviour
{
	public float Speed = 10.0f;
	
	private ThreeHaresPuzzleSolver _solver;
	
	private bool rotating;
	private float targetRotation;
	private Vector3 targetPosition;
	
	// Use this for initialization
	public void Start()
	{
		_solver = FindObjectOfType(typeof(ThreeHaresPuzzleSolver)) as ThreeHaresPuzzleSolver;
		GetComponent<RotateGesture>().StateChanged += onRotateStateChanged;
		GetComponent<PanGesture>().StateChanged += OnStateChanged;
		targetPosition = transform.position;
		targetRotation = 0;
	}

	// Update is called once per frame
	void Update()
	{
		if (_solver.IsSolved()) return;
		
		float delta = Speed * Time.deltaTime;
		
		// Each frame the piece covers Speed * deltaTime of the remaining gap, so Speed 10 at 60
		// fps moves it about a sixth of the way.
		if (!rotating) transform.position = Vector3.Lerp(transform.position, targetPosition, delta);
		transform.RotateAround(transform.position, Vector3.up, targetRotation);
		// The turn is applied once and cleared, so targetRotation holds just the turn that
		// gestures added since the previous frame.
		targetRotation = 0;
	}
	
	private void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
	{
		// Pans are ignored while a turn is pending or a rotate gesture is active, so a pan does
		// not shift the piece during a rotation.
		if (targetRotation != 0 || rotating) return;
		switch (e.State)
		{
		case Gesture.GestureState.Began: case Gesture.GestureState.Changed:
			var pan = sender as PanGesture;
			var panDelta = new Vector3();
			panDelta = pan.WorldDeltaPosition;
			// Zeroing y keeps the piece at its height and moves it only across the plane.
			panDelta.y = 0;
			targetPosition = targetPosition + panDelta; //get new target position
			break;
		}
	}
	
	private void onRotateStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
	{
		switch (e.State)
		{
		case Gesture.GestureState.Began: case Gesture.GestureState.Changed:
			if (e.State == Gesture.GestureState.Began) rotating = true;
			var rot = (RotateGesture)sender;
			// Deltas of 0.01 or less are dropped, and the rest accumulate with their sign
			// inverted.
			if (Mathf.Abs(rot.LocalDeltaRotation) > 0.01) targetRotation -= rot.LocalDeltaRotation;
			break;
		case Gesture.GestureState.Ended: case Gesture.GestureState.Cancelled: case Gesture.GestureState.Failed:
			// Resetting the target to the current position stops the piece sliding back to a pan
			// target set before the rotation.
			targetPosition = transform.position;
			rotating = false;
			break;
		}
	}
}
