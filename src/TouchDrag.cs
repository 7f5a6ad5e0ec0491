/*
 * Moves this object vertically while the pointer drags, driven by messages from TouchForwarder.
 */
using UnityEngine;

public class TouchDrag : MonoBehaviour {
    public float min;
    public float max;
    private Vector3 _lastMousePosition;
    public void forwardMouseDown() {
        _lastMousePosition = Input.mousePosition;
    }
    public void forwardMouseDrag() {
        Vector3 mousePosition = Input.mousePosition;
        Vector3 delta = mousePosition - _lastMousePosition;
        // The pixel delta is scaled by frame time, so 50 pixels up in a 0.02 s frame moves 1 unit
        // before y is clamped to min and max.
        delta *= Time.deltaTime;
        Vector3 newPosition = transform.position;
        newPosition.y += delta.y;
        newPosition.y = Mathf.Clamp(newPosition.y, min, max);
        transform.position = newPosition;
        _lastMousePosition = Input.mousePosition;
    }
    public void forwardMouseUp() {
    
    }
}
