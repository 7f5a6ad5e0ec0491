/*
 * Relays this collider's mouse down, drag and up as messages to every script on the target's
 * object.
 */
using UnityEngine;

public class TouchForwarder : MonoBehaviour {
    public MonoBehaviour target;
    public void OnMouseDown() {
        target.SendMessage("forwardMouseDown");
    }
    public void OnMouseDrag() {
        target.SendMessage("forwardMouseDrag");
    }
    public void OnMouseUp() {
        target.SendMessage("forwardMouseUp");
    }
}
