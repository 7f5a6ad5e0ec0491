/*
 * Makes a horse a piece that is dragged with the mouse into a paddock. Start records where the
 * horse began; while it is dragged, Update keeps it under the cursor and draws it above the
 * paddocks. On release, a ray through the cursor finds a paddock, the horse leaves its old paddock
 * and asks the new one for a slot, and if there is no paddock or no free slot it snaps back to
 * where it began.
 */
using UnityEngine;

public class SeventeenHorsesHorse : MonoBehaviour {

	public bool isBlack;

	bool _dragging = false;
	Vector3 _dragOffset = Vector3.zero;

	Vector3 _initialPosition;
	Quaternion _initialRotation;
	Vector3 _initialScale;

	SeventeenHorsesPaddock _currentPaddock = null;

	public void OnMouseDown() {
		_dragging = true;
		// The offset keeps the point that was grabbed under the cursor instead of jumping the
		// horse's centre to it.
		_dragOffset = transform.position - mousePositionToWorldPosition();
		if(audio) {
			audio.Play();
		}
	}

	public void OnMouseUp() {
		_dragging = false;

		// Check where the mouse has been released
		Vector4 nearPoint = Camera.main.ScreenToWorldPoint(
			new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
		Vector4 farPoint = Camera.main.ScreenToWorldPoint(
			new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.farClipPlane));
		Ray ray = new Ray(nearPoint, (farPoint - nearPoint).normalized);

		// The layer mask -1 covers all layers; the first paddock collider in the returned array is
		// used.
		RaycastHit[] hitInfos = Physics.RaycastAll(ray, Mathf.Infinity, -1);
		SeventeenHorsesPaddock paddock = null;
		foreach(RaycastHit hitInfo in hitInfos) {
			paddock = hitInfo.collider.GetComponent<SeventeenHorsesPaddock>();
			if(paddock) {
				break;
			}
		}

		// Handle old paddock
		if(_currentPaddock) {
			_currentPaddock.removeHorse(this);
			_currentPaddock = null;
		}

		// Assign the horse to this paddock, if there is one
		bool returnToOrigin = !paddock || !paddock.addHorse(this);

		if(returnToOrigin) {
			// Revert back to the origin
			transform.parent = null;
			transform.position = _initialPosition;
			transform.rotation = _initialRotation;
			transform.localScale = _initialScale;
			return;
		}

		_currentPaddock = paddock;
	}
	
	public void Start() {
		_dragging = false;
		_dragOffset = Vector3.zero;

		_initialPosition = transform.position;
		_initialRotation = transform.rotation;
		_initialScale = transform.localScale;

		_currentPaddock = null;
	}

	public void Update() {
		if(_dragging) {
			transform.position = mousePositionToWorldPosition() + _dragOffset;
			// Enfore render over paddock
			renderer.material.renderQueue = 3000 + 1000;
			return;
		}

		renderer.material.renderQueue = 3000 + 1;
	}

	#region Private helpers

	/// <summary>
	/// Passes the horse's world z as the depth of the screen point.
	/// </summary>
	private Vector3 mousePositionToWorldPosition() {
		return Camera.main.ScreenToWorldPoint(
			new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z));
	}

	#endregion
}
