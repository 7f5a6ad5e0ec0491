/*
 * Moves a puzzle piece with touch pan and rotate gestures. Pans add to a target position that
 * Update eases toward each frame. Rotation deltas pile up and are applied once per frame around
 * the collider centre. Once the solver reports solved, the piece stops updating entirely, leaving
 * it where the solver placed it.
 */
using UnityEngine;

public class PonyPuzzlePiece : MonoBehaviour {

	private PonyPuzzleSolver _solver;

	public float Speed = 10.0f;
	private bool rotating;
	private float targetRotation;
	private Vector3 targetPosition;
	
	public void OnMouseDown()
	{
		// The solver records the press as the start of a drag on its ground plane.
		_solver.onPieceMouseDown (this);
	}

	public void OnMouseUp()
	{
		_solver.onPieceMouseUp (this);
	}

	public void Start() {
		_solver = FindObjectOfType (typeof(PonyPuzzleSolver)) as PonyPuzzleSolver;
		this.GetComponent<TouchScript.Gestures.RotateGesture>().StateChanged += onRotateStateChanged;
		this.GetComponent<TouchScript.Gestures.PanGesture>().StateChanged += OnStateChanged;
		targetPosition = transform.position;
		targetRotation = 0;
	}

	private void Update()
	{
		//smooth flow of movement
		if (_solver.IsSolved ()) {
			return;
		}

		float dt = Speed * Time.deltaTime;
		if (!rotating) {
			// Moves a fraction Speed·deltaTime of the remaining gap each frame. At Speed 10 and 60
			// fps, that is about a sixth of the gap.
			transform.position = Vector3.Lerp (transform.position, targetPosition, dt);
		}
		// targetRotation holds degrees gathered since the previous frame and is cleared after use,
		// so each gesture delta is applied once.
		transform.RotateAround (transform.TransformPoint(((BoxCollider)this.collider).center), Vector3.up, targetRotation);
		targetRotation = 0;
	}

	private void OnStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
	{
		// Pans are ignored while a rotation is active or pending, so the two gestures do not pull
		// the piece at once.
		if (!(targetRotation == 0 && !rotating))
			return;
		switch (e.State)
		{
		case TouchScript.Gestures.Gesture.GestureState.Began:
		case TouchScript.Gestures.Gesture.GestureState.Changed:
			TouchScript.Gestures.PanGesture m = sender as TouchScript.Gestures.PanGesture;
			Vector3 pos = new Vector3();
			pos = m.WorldDeltaPosition;
			// The vertical component is dropped so panning keeps the piece at its height.
			pos.y = 0.0f;
			targetPosition += pos;
			break;
		}
	}

	private void onRotateStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e) {
		switch (e.State)
		{
		case TouchScript.Gestures.Gesture.GestureState.Began:
		case TouchScript.Gestures.Gesture.GestureState.Changed:
			if (e.State == TouchScript.Gestures.Gesture.GestureState.Began) {
				rotating = true;
			}
			TouchScript.Gestures.RotateGesture m = (TouchScript.Gestures.RotateGesture)sender;
			// Rotation deltas of 0.01 or less are treated as noise.
			if (Mathf.Abs (m.LocalDeltaRotation) > 0.01) {
				targetRotation -= m.LocalDeltaRotation;
			}
			break;
		case TouchScript.Gestures.Gesture.GestureState.Ended:
			// Rotating around an off-pivot centre shifts the piece. Resyncing the target stops the
			// position lerp from pulling it back afterward.
			targetPosition = transform.position;
			rotating = false;
			break;
		}
	}
}
