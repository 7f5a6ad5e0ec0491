/*
 * Movable puzzle piece driven by mouse and touch. TouchScript pan and rotate gestures feed
 * _targetPosition and _targetRotation, and Update either eases the transform toward that position
 * or applies the pending rotation. A tap with no drag or rotation flips the piece 180 degrees.
 * Start turns input on and disable() turns it off, after which PuzzleSolver moves the piece using
 * the overridable finishing position and rotation.
 */
using UnityEngine;
using System.Collections.Generic;

using TouchScript.Gestures;

using TouchScriptGesture = TouchScript.Gestures.Gesture; //conflicts with unity

public class PuzzlePiece : MonoBehaviour {

    public List<PuzzlePieceLock> locks;
    public GameObject pieceObject;
    public bool flippable = true;
    public bool randomRotationAtStart = false;

    public GameObject rotateAnchor;

    private bool _touching = false;
    private bool _dragging = false;
    private bool _rotating = false;
    private bool _enabled = false;

    private Vector3 _dragOffset;
    private Plane _dragPlane;

    private Touch _touch0;
    private Touch _touch1;

    /// <summary>
    /// Pending yaw in degrees; the rotate gesture adds to it, and UpdateRotation zeroes it each
    /// time it applies it.
    /// </summary>
    private float _targetRotation;
    /// <summary>
    /// World position that Update eases toward; each pan delta is added to it.
    /// </summary>
    protected Vector3 _targetPosition;

    /// <summary>
    /// Clearing _enabled makes Update and the mouse handlers do nothing; the gesture handlers still
    /// change the targets, but nothing applies them.
    /// </summary>
    public void disable() {
        _touching = false;
        _dragging = false;
        _rotating = false;
        _enabled = false;
    }

    /**
    * Override this
    **/
    virtual public void setFinishing() {}

    /**
    * Override this
    **/
    virtual public Vector3 finishingPosition() {
        // Default target for the finishing animation: the negated local offset of pieceObject.
        return -pieceObject.transform.localPosition;
    }

    /**
    * Override this
    **/
    virtual public Quaternion finishingRotation() {
        return Quaternion.identity;
    }

    /**
     * On mouse down
     **/
    public void OnMouseDown() {
        if (_enabled) {
            Ray camRay = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            RaycastHit hit;
            // Only a click that hits some collider starts a touch; that flag lets OnMouseUp tell a
            // tap from a gesture.
            if (Physics.Raycast(camRay, out hit)) {
                _touching = true;
                _dragOffset = hit.point - transform.position;
                _dragPlane = new Plane(Vector3.up, hit.point);
            }
        }
    }

    /**
     * On mouse drag
     **/
    public void OnMouseDrag() {
        //leave this in case we want custom input
    }

    /**
     * On mouse up
     **/
    public void OnMouseUp() {
        if (_enabled) {
            //non-gesture flip
            if (flippable && _touching && !_dragging && !_rotating) {
				// Flips only on a plain tap: any pan or rotate during the press stops it.
				transform.rotation *= Quaternion.AngleAxis(180, Vector3.left);
            }

            _touching = false;
            _dragging = false;
            _rotating = false;
        }
    }

    /**
     * Awake
     **/
    public void Awake() {
        // Gesture components are optional; a piece without them responds only to taps.
        if (GetComponent<RotateGesture>() != null) {
            GetComponent<RotateGesture>().StateChanged += onRotateStateChanged;
        }

        if (GetComponent<PanGesture>() != null) {
            GetComponent<PanGesture>().StateChanged += OnPanStateChanged;
        }
    }

    /**
     * Start
     **/
    public void Start() {
        _touching = false;
        _dragging = false;
        _rotating = false;
        _enabled = true;

        if (randomRotationAtStart) {
            // Any angle from -360 to 360 degrees, applied at once so the piece starts rotated.
            _targetRotation = Random.Range(-360f, 360f);
            UpdateRotation();
        }

        // Captures the starting position so Update holds the piece still until a pan moves the
        // target.
        _targetPosition = transform.position;

    }

    /**
     * Update
     **/
    public void Update() {
        // Pieces freeze outside the level state; with no GameManager they always run.
        if (GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level) {
            return;
        }

        if (_enabled) {
            Debug.DrawRay(_targetPosition, Vector3.up, Color.green, 3);
            Debug.DrawRay(transform.position, Vector3.up, Color.blue, 3);
            if (_rotating) {
                UpdateRotation();
            } else {
                float _maxSpeed = 10f;
                // This is the fraction of the remaining gap closed each frame: about 0.17 at 60
                // fps. A frame longer than 0.1 s snaps straight to the target, since Lerp clamps t
                // to 1.
                float amount = _maxSpeed * Time.deltaTime;
                transform.position = Vector3.Lerp(transform.position, _targetPosition, amount);
            }
        }
    }

    private void UpdateRotation()
    {
        if (rotateAnchor != null) {
            Debug.DrawRay(rotateAnchor.transform.position, Vector3.up, Color.red, 3);
        }
        if (rotateAnchor == null) {
            // Without an anchor the piece spins in place; with one it orbits the anchor, which
            // also moves it.
            transform.RotateAround(transform.position, Vector3.up,_targetRotation);
        } else {
            transform.RotateAround(rotateAnchor.transform.position, Vector3.up,_targetRotation);
        }
        // The rotation is used up, so repeated calls don't apply it again. The target is rebased
        // so Update doesn't ease the piece back to where it was before the rotation.
        _targetRotation = 0;
        _targetPosition = transform.position;
    }

    /**
     * On pan state changed, handle the panning of the piece
     **/
    void OnPanStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e) {
        switch (e.State) {
            case TouchScriptGesture.GestureState.Began:
            case TouchScriptGesture.GestureState.Changed:
                PanGesture gesture = sender as PanGesture;

                _dragging = true;
                Vector3 amount = new Vector3();
                amount = gesture.WorldTransformCenter - gesture.PreviousWorldTransformCenter;

                // Vertical motion is dropped so the piece stays at its height.
                amount.y = 0; //ugh this works better when we transform the y to the xz plane?
 
                _targetPosition += amount;

                break;
            case TouchScriptGesture.GestureState.Ended:
                _dragging = false;
                break;
        }
    }

    /**
     * On rotate state changed, handle the rotating of the piece
     **/
    private void onRotateStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e) {

        switch (e.State) {
            case TouchScriptGesture.GestureState.Began:
            case TouchScriptGesture.GestureState.Changed:
                if (e.State == TouchScriptGesture.GestureState.Began) {
                    _rotating = true;
                }
                RotateGesture gesture = (RotateGesture)sender;

                // Deltas of 0.01 or less are ignored; the delta is subtracted, so the stored
                // rotation has the opposite sign to the gesture.
                if (Mathf.Abs(gesture.LocalDeltaRotation) > 0.01) {
                    _targetRotation -= gesture.LocalDeltaRotation;
                }
                break;

            case TouchScriptGesture.GestureState.Ended:
                // Ending the rotation hands Update back to position easing.
                _rotating = false;
                break;
        }



    }
			



}
