/*
 * Drag-and-drop piece: pressing lifts it out of its slot and draws it above the scene, dragging
 * follows the pointer, and releasing snaps it to the nearest slot in reach or sends it back to its
 * start. Dropping onto a taken slot sends the previous occupant back to its own start.
 */
using UnityEngine;

public class AquariumPuzzlePiece : MonoBehaviour
{
	bool _dragging;
	Vector3 _initialPosition;
	Vector3 _dragOffset;

	AquariumPuzzleSlot[] _slots;
	
	public void OnMouseDown()
	{
		_dragging = true;
		foreach(AquariumPuzzleSlot slot in _slots)
			if(slot.occupant == this)
				slot.occupant = null;
		// Keeping the offset stops the piece from jumping so that its centre sits under the
		// cursor.
		_dragOffset = transform.position - mousePositionToWorldPosition();
		renderAsOverlay();
	}

	public void OnMouseUp()
	{
		_dragging = false;
		
		AquariumPuzzleSlot closest = null;
		foreach(AquariumPuzzleSlot slot in _slots)
		{
			// r estimates how far the collider's bounds reach toward the slot; the slot is in
			// reach when its centre is closer than 2r, e.g. d = 1 and r = 0.6 gives 1 < 1.2.
			Vector3 closestPos = collider.ClosestPointOnBounds(slot.transform.position);
			float r = (closestPos - transform.position).magnitude;
			float d = (slot.transform.position - transform.position).magnitude;
			
			Debug.Log(d);
		
			if(d < r * 2 || d == 0) // == 0 because sometimes when it gets set down it registers 0
				if(!closest) // if this is the first, don't bother testing
					closest = slot;
				else
				{
					float cd = (closest.transform.position - transform.position).magnitude;
					if(d < cd)
						closest = slot;
				}
		}
		
		if(closest)
			occupySlot(closest);
		else
			transform.position = _initialPosition;
			
		renderAsGeometry();
	}
	
	public void Start()
	{
		_dragging = false;
		_initialPosition = transform.position;
		_dragOffset = Vector3.zero;
		_slots = FindObjectsOfType(typeof(AquariumPuzzleSlot)) as AquariumPuzzleSlot[];
		
		renderAsGeometry();
	}
	
	public void Update()
	{
		if(_dragging)
			transform.position = mousePositionToWorldPosition() + _dragOffset;
	}
	
	Vector3 mousePositionToWorldPosition()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(
			Input.mousePosition.x,
			Input.mousePosition.y,
			_initialPosition.z
		));
	}
	
	void occupySlot(AquariumPuzzleSlot slot)
	{
		// A different piece already in the slot is sent back to its start before this one takes
		// it.
		if(slot.occupant && slot.occupant != this)
			slot.occupant.vacateSlot();
			
		slot.occupant = this;
		transform.position = slot.transform.position;
	}
	
	void vacateSlot()
	{
		foreach(AquariumPuzzleSlot slot in _slots)
			if(slot.occupant == this)
			{
				slot.occupant = null;
				transform.position = _initialPosition;
			}
	}
	
	void renderAsOverlay()
	{
		renderer.material.renderQueue = 4000;
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers) {
			// Children go one queue above the parent, 4001 while dragged and 3002 once placed, so
			// they draw over it.
			r.material.renderQueue = renderer.material.renderQueue + 1;
		}
	}
	
	void renderAsGeometry()
	{
		renderer.material.renderQueue = 3001;
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers) {
			r.material.renderQueue = renderer.material.renderQueue + 1;
		}
	}
}
