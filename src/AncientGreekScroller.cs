/*
 * Dragging on this object's collider moves another transform up and down, clamped between min and
 * max; mouse down starts tracking and mouse up stops.
 */
using UnityEngine;

public class AncientGreekScroller : MonoBehaviour {
	public Transform scrollee;
	public float min;
	public float max;

	bool _dragging;
	Vector3 _lastMousePos;
	
	// Use this for initialization
	public void OnMouseDown()
	{
		_dragging = true;
		_lastMousePos = AspectUtility.mousePosition;
	}
	
	public void OnMouseUp()
	{
		_dragging = false;
	}
	
	public void Start()
	{
		_dragging = false;
	}
	
	// Update is called once per frame
	public void Update () {
		if(_dragging)
		{
			Vector3 newMousePos = AspectUtility.mousePosition;
			Vector3 delta = newMousePos - _lastMousePos;
			
			Vector3 scrolleeNewPos = scrollee.position;
			scrolleeNewPos.y += delta.y;
			scrolleeNewPos.y = Mathf.Clamp(scrolleeNewPos.y, min, max);
			
			scrollee.position = scrolleeNewPos;
			
			// Storing the pointer again after the move makes the next frame's delta relative to
			// this frame.
			_lastMousePos = AspectUtility.mousePosition;
		}
	}
}
