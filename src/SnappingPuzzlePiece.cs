using UnityEngine;

/// <summary>
/// Draggable piece moved on a horizontal plane that snaps to the first anchor close enough on
/// release.
/// </summary>
public class SnappingPuzzlePiece : MonoBehaviour
{
	public GameObject snapPoint;	// snapPoint on the puzzle piece.
	public GameObject[] snapPointAnchors;		// anchor points to snap to.
	public GameObject solutionSnapPoint;
	public GameObject _currentAnchor;
	
	private bool _touching = false;
	private bool _dragging = false;
	private bool _inSolutionPosition;
	private Vector3 _dragOffset;
	private Plane _dragPlane;
	
	public void Start()
	{
		_touching = false;
		_dragging = false;
		_inSolutionPosition = true;
		_dragOffset = Vector3.zero;
	}
	
	public bool inSolutionPosition()
	{
		return _inSolutionPosition;
	}
	public void OnMouseDown(){
		//	get the ray into the world from the mouse cursor position
		Vector3 mousPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Ray ray = Camera.main.ScreenPointToRay(mousPos);
		
       	//	check if the ray hit a collider
		RaycastHit hitInfo;
		
    		// Any collider under the cursor sets the drag plane, and the offset keeps the grab
    		// point fixed under the cursor.
    		if (Physics.Raycast(ray, out hitInfo)) {
			
			//	set the drag offset
			_touching = true;
			_dragOffset = hitInfo.point - transform.position;
			_dragPlane = new Plane(Vector3.up, hitInfo.point);
		}
	}
	
	public void OnMouseUp() 
	{
		_touching = false;
		_dragging = false;
		_inSolutionPosition = false;
		foreach(GameObject snapPointAnchor in snapPointAnchors){
			Vector3 distance= snapPoint.transform.position - (snapPointAnchor.transform.position);
			// The snap radius is the sum of both points' x scales, for example 0.5 + 0.5 gives 1.0
			// world unit.
			float minDistance = snapPoint.transform.lossyScale.x+snapPointAnchor.transform.lossyScale.x;
			// Reset on every anchor tried, so after the loop the anchor is null unless one was
			// within range.
			_currentAnchor = null;
			if(distance.magnitude <= minDistance)
			{
				//keep track of current anchor to access in puzzle class
				_currentAnchor = snapPointAnchor;
				
				//snap to this anchor
				transform.position = transform.position - distance;
				
				//check if this anchor is the solution one
				_inSolutionPosition = snapPointAnchor == solutionSnapPoint;
				break;
			}
		}
	}
	
	public void Update(){
		if(_touching){
			Vector3 mousPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			Ray ray = Camera.main.ScreenPointToRay(mousPos);
			
			float distance;
			if(_dragPlane.Raycast(ray, out distance)){
				Vector3 newPosition = ray.origin + (ray.direction * distance);
				
				Vector3 delta = newPosition - _dragOffset - transform.position;
				
				// fix the y position to stay constant
				delta.y = 0;
				
				// Movement starts only once the cursor has moved 0.15 units, so a plain click does
				// not nudge the piece; after that it follows every frame until release.
				if(delta.magnitude >= 0.15f)
					_dragging = true;

				if(_dragging){
					transform.position = transform.position + delta;

				}
				
			}
			
			//Lift this piece slightly above the others
			Vector3 tempPos = transform.position;
			// The held piece sits at y 0.01 and all others are forced to 0 so it draws above them;
			// this overwrites any other y value.
			tempPos.y = 0.01f;
			transform.position = tempPos;
		
			//Make sure other pieces are back to Y = 0.
			SnappingPuzzlePiece[] pieces = FindObjectsOfType(typeof(SnappingPuzzlePiece)) as SnappingPuzzlePiece[];
			foreach(SnappingPuzzlePiece piece in pieces){
				if(piece != this){
					Vector3 tempPos2 = piece.transform.position;
					tempPos2.y = 0.0f;
					piece.transform.position = tempPos2;
				}
			}
		}
	}
	
	public GameObject GetCurrentAnchor(){
		return _currentAnchor;
	}
}
