/*
 * A draggable fish that, on release, joins the first bowl whose collider bounds contain its x/y
 * and that has an open slot. If no bowl takes it, it returns unparented to its start position. It
 * leaves its previous bowl before searching, so it can land back in the same bowl, in a random
 * open slot. The public _currentBowl is what the solver reads to see whether every fish has been
 * placed.
 */
using UnityEngine;

public class PiranhaPuzzleFish : MonoBehaviour
{
  public int queue;

  private bool                 _dragging;
  private Vector3              _initialPosition;
  private Vector3              _dragOffset;

  private PiranhaPuzzleBowl[]  _bowls;
  public PiranhaPuzzleBowl     _currentBowl;

  public void OnMouseDown()
  {
    _dragging = true;
    _dragOffset = transform.position - mousePositionToWorldPosition();
  }

  public void OnMouseUp()
  {
    _dragging = false;

    if (_currentBowl)
    {
      _currentBowl.removeFish(this);
      _currentBowl = null;
    }

    PiranhaPuzzleBowl bowlHolder = null;
    foreach (PiranhaPuzzleBowl bowl in _bowls)
    {
      var b = bowl.collider.bounds;
      if (b.Contains(new Vector3(transform.position.x, transform.position.y, bowl.transform.position.z)))
      {
        if (bowl.addFish(this))
        {
          bowlHolder = bowl;
          break;
        }
      }
    }

    _currentBowl = bowlHolder;

    if (!_currentBowl)
    {
      transform.parent = null;

      transform.position = _initialPosition;
    }

    renderer.material.renderQueue = 4000;
  }

  public void Awake()
  {
    renderer.material.renderQueue = 4000;
  }

  // Use this for initialization
  public void Start()
  {
    _dragging = false;
    _initialPosition = transform.position;
    _dragOffset = Vector3.zero;

    _bowls = FindObjectsOfType(typeof(PiranhaPuzzleBowl)) as PiranhaPuzzleBowl[];
    _currentBowl = null;
  }

  // Update is called once per frame
  public void Update()
  {
    // queue mirrors the material's render queue each frame so it can be inspected; nothing here
    // reads it back.
    queue = renderer.material.renderQueue;
    if (_dragging)
    {
      transform.position = mousePositionToWorldPosition() + _dragOffset;
    }
  }

  Vector3 mousePositionToWorldPosition()
  {
    return Camera.main.ScreenToWorldPoint(new Vector3(AspectUtility.mousePosition.x, AspectUtility.mousePosition.y, _initialPosition.z));
  }
}
