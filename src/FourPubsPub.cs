/*
 * Lets an object be dragged with the mouse and dropped into a FourPubsSlot. Pressing stores the
 * grab offset, Update makes the object follow the cursor, and releasing casts a ray under the
 * cursor to look for a slot. A drop on an empty slot claims it by writing this id and parenting
 * the object to it; otherwise the object returns to its starting parent.
 */
using UnityEngine;

public class FourPubsPub : MonoBehaviour
{
    public int id;
    
    private bool _dragging;
    private Vector3 _dragOffset;
    private Transform _initialParent;
    private FourPubsSlot _currentSlot;

    public void OnMouseDown()
    {
        _dragging = true;
        // The offset keeps the grab point under the cursor instead of snapping the object's centre
        // to it.
        _dragOffset = transform.position - mousePositionToWorldPosition();
    }

    public void OnMouseUp()
    {
        _dragging = false;

        Vector3 start = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
        Vector3 end = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.farClipPlane));
        Ray ray = new Ray(start, (end - start).normalized);

        RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, -1);
        FourPubsSlot slot = null;
        foreach (RaycastHit hit in hits)
        {
            slot = hit.collider.GetComponent<FourPubsSlot>();

            if (slot)
            {
                break;
            }
        }

        // The old slot is freed first, so the object can be dropped back into the slot it just
        // left.
        if (_currentSlot)
        {
            _currentSlot.currentPubId = -1;
            _currentSlot = null;
        }

        if (slot && slot.currentPubId == -1)
        {
            slot.currentPubId = id;
            _currentSlot = slot;
            transform.parent = slot.transform;
        }
        else
        {
            transform.parent = _initialParent;
        }

        transform.localPosition = Vector3.zero;
        transform.localPosition += new Vector3(0,0,-1);
    }

    public void Start()
    {
        _dragging = false;
        _dragOffset = Vector3.zero;

        _initialParent = transform.parent;

        _currentSlot = null;

        // Queue 4000 is Unity's overlay queue, so the object draws after ordinary scene geometry.
        renderer.material.renderQueue = 4000;
    }

    public void Update()
    {
        if (_dragging)
        {
            transform.position = mousePositionToWorldPosition() + _dragOffset;
        }
    }

    Vector3 mousePositionToWorldPosition()
    {
        // Uses the object's world z as the depth of the screen point.
        return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z));
    }
}
