/*
 * Forwards mouse down and up on this child collider to its parent SlidingBlock.
 */
using UnityEngine;

public class SlidingBlockParent : MonoBehaviour {
    public SlidingBlock parent;
    public void OnMouseDown() {
        parent.OnMouseDown();
    }
    public void OnMouseUp() {
        parent.OnMouseUp();
    }
}
