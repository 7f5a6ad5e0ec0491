/*
 * Lets a piece be picked up and dragged in the screen plane by the mouse, and hands drag and drop
 * handling to the scene's MousePuzzleSolver. A press records where the ray hit and frees the grid
 * box the piece was in. While the button is held, Update moves the piece, and release passes it to
 * the solver's drop handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mouse : MonoBehaviour
{
	public List<AudioClip> clips;
	public MouseGridBox currentBox;

	private bool _touching;
	private bool _dragging;
	private Vector3 _dragOffset;
	private Plane _dragPlane;
	private MousePuzzleSolver _solver;
	private Vector3 _startPosition;

	public void returnToStartPosition()
	{
		transform.position = _startPosition;
	}

	public void OnMouseDown()
	{
		Ray originalRay = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

		RaycastHit hit;

		if(Physics.Raycast(originalRay, out hit))
		{
			_touching = true;
			// Offset from the pivot to the grabbed point, so the piece keeps the same spot under
			// the cursor instead of jumping its pivot onto it.
			_dragOffset = hit.point - transform.position;
			// Plane facing along z through the hit point; Update projects the cursor onto it to
			// get a drag point at the grab depth.
			_dragPlane = new Plane(-Vector3.forward, hit.point);

			if (currentBox)
			{
				// Freeing the box lets other pieces take it while this one is held.
				currentBox.isOccupied = false;
				currentBox = null;
			}
		}

		if (audio)
		{
			audio.PlayOneShot(clips[Random.Range(0, clips.Count)]);
		}
	}

	public void OnMouseDrag()
	{
		_solver.OnMouseDrag(this);
	}

	public void OnMouseUp()
	{
		_touching = false;
		_dragging = false;
		_solver.onMouseDropped(this);
	}

	public void Awake()
	{
		if (rigidbody)
		{
			rigidbody.inertiaTensor = Vector3.one;
		}
	}

	public void Start()
	{
		_touching = false;
		_dragging = false;
		_solver = FindObjectOfType(typeof(MousePuzzleSolver)) as MousePuzzleSolver;

		// Recorded in Start, so returnToStartPosition restores the position the piece had when the
		// scene began.
		_startPosition = transform.position;
	}
	
	public void Update()
	{
		if (_touching)
		{
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

			float enter;
			if (_dragPlane.Raycast(ray, out enter))
			{
				Vector3 dragPoint = ray.origin + ray.direction * enter;

				Vector3 diference = dragPoint - _dragOffset - transform.position;
				diference.z = 0f;

				// Movement only starts once the cursor is 0.15 units from the grab point, so a 0.1
				// wobble does nothing; after that _dragging stays true until release and every
				// move is followed.
				if (diference.magnitude >= 0.15f)
				{
					_dragging = true;
				}

				if (_dragging)
				{
					transform.position += diference;
				}
			}
		}

	}
}
