/*
 * Lets a coconut be dragged with the mouse and reports its drop point to the puzzle. While dragged
 * it is held 10 units higher on y and follows the cursor. On release the lift is removed and
 * puzzle.landCoconut places it in a section or destroys it. The coconut keeps the sections' lists
 * in step, leaving its old section before joining a new one.
 */
using UnityEngine;

public class MonkeyAndCoconutsCoconut : MonoBehaviour
{
  public MonkeyAndCoconutsPuzzle puzzle;
  public Material splitCoconutMaterial;

  private MonkeyAndCoconutsPuzzle.IslandSection _section;
  private bool _dragging;

  private Vector3 _dragStartPosition;
  private Vector3 _dragOffset;

  public bool isHalfcoconut;

  public void OnMouseDown()
  {
    _dragging = true;

    // The extra 10 on y lifts the coconut while held, and OnMouseUp subtracts it again before
    // landing.
    _dragOffset = transform.position - mousePositionToWorldPosition() + new Vector3(0, 10, 0);
    _dragStartPosition = transform.position;
  }
  public void OnMouseUp()
  {
    _dragging = false;

    var p = transform.position;
    p -= new Vector3(0, 10, 0);
    transform.position = p;

    puzzle.landCoconut(this);
  }

  public void Awake()
  {
    _section = null;

    _dragging = false;
    _dragStartPosition = transform.position;
    _dragOffset = Vector3.zero;

    isHalfcoconut = false;
  }
  public void Update()
  {
    if (_dragging)
    {
      transform.position = mousePositionToWorldPosition() + _dragOffset;
    }
  }

  public void landInSection(MonkeyAndCoconutsPuzzle.IslandSection section)
  {
    // Landing again in the same section changes nothing, so the section list never gets a
    // duplicate entry.
    if (_section != section)
    {
      if (_section != null)
      {
        _section.removeCoconut(this);
      }
      _section = section;
      _section.addCoconut(this);
    }
  }
  public void landInWater()
  {
    if (_section != null)
    {
      _section.removeCoconut(this);
      _section = null;
    }
  }
  public void split()
  {
    isHalfcoconut = true;

    renderer.material = splitCoconutMaterial;
  }

  Vector3 mousePositionToWorldPosition()
  {
    // Passes the drag-start position's z as the depth of the screen point.
    return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _dragStartPosition.z));
  }
}
