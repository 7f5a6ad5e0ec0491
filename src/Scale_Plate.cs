/*
 * A draggable weight for the balance. While dragged it follows the pointer on the z = 0 plane and
 * remembers the last tray trigger it entered. On release it takes that tray, sending the tray's
 * old plate home. When not dragged, FixedUpdate holds it at its tray's anchor, or at its own
 * anchor if it has no tray.
 */
using UnityEngine;

public class Scale_Plate : MonoBehaviour {
	
	public int _weight;
  public Transform _anchor;
  
  private Scale_Tray _tray;
  private bool _dragging;
  
  private Vector3 targetPosition;
  private Vector3 _lastDrag;
  
  private Plane _dragPlane;
  
  private float _maxSpeed = 2000;
  
  // Use this for initialization
  void Start () {
  	_dragging = false;
  	// The plane with normal -z through the origin, i.e. z = 0, where pointer rays are intersected.
  	_dragPlane = new Plane(Vector3.back,Vector3.zero);
  }
  
  public void ClearTray(){
  	if(_tray) {
  	    _tray.ClearPlate();
  	    _tray = null;
  	}
  }
  
  public void OnMouseDown() {
  	targetPosition = transform.position;
			Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
			float distance;
			_dragPlane.Raycast(ray, out distance);
			_lastDrag = ray.origin + ray.direction * distance;
			_dragging = true;
			// Moves the plate to z = -3 while it is dragged.
			targetPosition.z = -3f;
			// Picking up a plate frees the tray it was on.
			ClearTray();
	  if(audio) {
		audio.Play();
	  }
  }
  
  public void OnMouseUp() {
			_dragging = false;
			if(_tray) {
				if(_tray._plate) {
					// The old plate loses its tray, so FixedUpdate moves it back to its own
					// anchor.
					_tray._plate.ClearTray();
				}
				_tray._plate = this;
			}
	}
	
	void OnTriggerEnter(Collider other) {
		if(_dragging && other.GetComponent<Scale_Tray>()) {
	  	_tray = other.GetComponent<Scale_Tray>();
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(_dragging && other.GetComponent<Scale_Tray>() == _tray) {
	  	_tray = null;
		}
	}
  
  // Update is called once per frame
  void Update () {
		if( _dragging) {
			// Lerp clamps its factor at 1, so with 2000 per second the plate reaches the target in
			// any frame longer than 0.5 ms.
			float step = _maxSpeed * Time.deltaTime;
		  Ray ray = Camera.main.ScreenPointToRay(AspectUtility.mousePosition);
	  	float distance;
	  	if(_dragPlane.Raycast(ray, out distance))
	  	{
	  		Vector3 pos = ray.origin + ray.direction * distance;
				// Only the pointer's motion since the last frame is added, so the plate keeps its
				// offset from the grab point.
				targetPosition += pos - _lastDrag;
				transform.position = Vector3.Lerp(this.transform.position, targetPosition, step);
				targetPosition = this.transform.position;
				_lastDrag = pos;
		  }
		} 
  }
  
  void FixedUpdate() {
  	if(!_dragging) {
  		if(_tray) {
  			rigidbody.MovePosition(_tray._anchor.transform.position);
  		} else {
  			rigidbody.MovePosition(_anchor.position);
  		}
  	}
	}
}
