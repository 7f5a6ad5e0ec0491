/*
 * Places mice on a grid of boxes. At start it gathers every box flagged as a solution box. A drop
 * raycasts on layer 16 for the box under the cursor. The move is legal only if that box is free,
 * not marked illegal, and no occupied box lies anywhere along its connection chains. A legal drop
 * snaps the mouse onto the box and completes the level once every solution box is occupied; any
 * other drop sends the mouse back to its start. OnMouseDrag repeats the same test to show or hide
 * a red glow.
 */
using UnityEngine;

public class MousePuzzleSolver : PuzzleBase
{
	public void Start()
	{
		//Find all the solution grid nodes.
		_solutionBoxes = new System.Collections.Generic.List<MouseGridBox>();
		MouseGridBox[] boxes = FindObjectsOfType(typeof(MouseGridBox)) as MouseGridBox[];
		foreach(MouseGridBox box in boxes)
		{
			if(box.isSolutionBox)
			{
				_solutionBoxes.Add(box);
			}
		}
	}
	
	public void onMouseDropped (Mouse mouse) 
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		RaycastHit hit;
		// 1 << 16 selects layer 16 alone, and 9001 is the ray's maximum length.
		int layerMask = 1 << 16;
		if(Physics.Raycast(ray,out hit, 9001, layerMask))
		{
			MouseGridBox hitBox=hit.collider.gameObject.GetComponent<MouseGridBox>();
			bool legalMove = hitBox && !hitBox.isOccupied && !hitBox.isIllegalMove;
			if(legalMove)
			{
				// For each direction i, _connections[i] is followed until it is null, so the whole
				// line is checked; an occupied box three steps away in one direction still blocks
				// the move.
				for(int i=0; i<(int)MouseGridBox.Connections.COUNT; i++)
				{
					MouseGridBox nextConnection = hitBox._connections[i];
					while(nextConnection)
					{
						if(nextConnection.isOccupied)
						{
							legalMove = false;
							Vector3 glowPosition = nextConnection.transform.localPosition;
							// The glow takes the blocking box's local x and y but keeps its own z.
							glowPosition.z = _RedGlow.transform.localPosition.z;
							_RedGlow.transform.localPosition = glowPosition;
							_RedGlow.SetActive(true);
							// Cancelling first makes the glow last 0.75 seconds from the most
							// recent block, not from an earlier one.
							CancelInvoke("StopGlow");
							Invoke("StopGlow",0.75f);
							break;
						}
						else
						{
							nextConnection = nextConnection._connections[i];
						}
					}
					if(!legalMove)
						break;
				}
			}
			
			if(hitBox && legalMove)
			{
				//Move mouse to a valid grid position.
				Vector3 realPosition = hit.collider.gameObject.transform.position;
				Vector3 newPosition = mouse.transform.position;
				// The mouse takes the box's x and y and keeps its own z.
				newPosition.x = realPosition.x;
				newPosition.y = realPosition.y;
				mouse.transform.position = newPosition;
				
				hitBox.isOccupied = true;
				mouse.currentBox = hitBox;
			
				//Check to see if all of the solution grid nodes are full.
				bool complete = true;
				// If there are no solution boxes, complete stays true and any legal drop finishes
				// the level.
				foreach(MouseGridBox box in _solutionBoxes)
				{
					if(!box.isOccupied)
					{
						complete = false;
					}
				}
				if(complete)
				{
					queueLevelComplete(2.0f);
				}	
			}
			else
			{
				//Mouse isn't dropped on a valid grid position so let's return it to its start.
				mouse.returnToStartPosition();
			}
		}
		else
		{
			mouse.returnToStartPosition();
		}
	}

	/// <summary>
	/// Same test as a drop, but with no timed StopGlow: the glow stays on until a legal box is
	/// hovered. A ray that misses the grid leaves the glow unchanged.
	/// </summary>
	public void OnMouseDrag (Mouse mouse)
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		RaycastHit hit;
		int layerMask = 1 << 16;
		
		if(Physics.Raycast(ray,out hit, 9001, layerMask))
		{	
			MouseGridBox hitBox=hit.collider.gameObject.GetComponent<MouseGridBox>();
			bool legalMove = hitBox && !hitBox.isOccupied && !hitBox.isIllegalMove;
			if(legalMove)
			{
				for(int i=0; i<(int)MouseGridBox.Connections.COUNT; i++)
				{
					MouseGridBox nextConnection = hitBox._connections[i];
					while(nextConnection)
					{
						if(nextConnection.isOccupied)
						{
							legalMove = false;
							Vector3 glowPosition = nextConnection.transform.localPosition;
							glowPosition.z = _RedGlow.transform.localPosition.z;
							_RedGlow.transform.localPosition = glowPosition;
							_RedGlow.SetActive(true);
							break;
						}
						else
						{
							nextConnection = nextConnection._connections[i];
						}
					}
					if(!legalMove)
						break;
				}
			}
			
			if(legalMove)
				_RedGlow.SetActive(false);
		}
	}
	
	/// <summary>
	/// The null check skips the call when no glow object is assigned.
	/// </summary>
	private void StopGlow(){
		if (_RedGlow){
			_RedGlow.SetActive(false);
		}
	}
	
	public GameObject _RedGlow;
	private System.Collections.Generic.List<MouseGridBox> _solutionBoxes;
}
