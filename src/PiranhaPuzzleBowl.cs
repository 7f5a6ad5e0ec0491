/*
 * A draggable bowl that holds fish in child slots and possibly one other bowl in a bowlSlot child.
 * Fish and bowls call addFish or addBowl when dropped inside its collider bounds, and call
 * removeFish or removeBowl when picked up again. While a bowl is dragged, its render queue and its
 * fish's queues are raised so they draw on top. A bowl dropped outside every other bowl returns to
 * its starting position.
 */
using UnityEngine;
using System.Collections.Generic;

public class PiranhaPuzzleBowl : MonoBehaviour
{
  /// <summary>
  /// A slot is occupied when occupant is non-null. fill parents the object to the slot and zeroes
  /// its local position, so the occupant moves with the bowl.
  /// </summary>
  [System.Serializable]
  public class Slot
  {
    public Transform transform;
    public GameObject occupant;

    public Slot(Transform transform)
    {
      this.transform = transform;
      this.occupant = null;
    }

    public void fill(GameObject occupant)
    {
      fill(occupant, true);
    }

    /// <summary>
    /// Passing false keeps the occupant's own local scale, which addBowl uses for nested bowls;
    /// fish are reset to unit scale.
    /// </summary>
    public void fill(GameObject occupant, bool scale)
    {
      occupant.transform.parent = transform;
      occupant.transform.localPosition = Vector3.zero;
      if (scale)
        occupant.transform.localScale = Vector3.one;
      this.occupant = occupant;
    }

    /// <summary>
    /// Only the reference is cleared; the object stays parented until its own drop code reparents
    /// it.
    /// </summary>
    public void empty()
    {
      occupant = null;
    }
  }

  public bool isSmallBowl;

  public List<Slot> _fishSlots;
  public Slot _bowlSlot;

  public Material bloodyMaterial;

  private bool _dragging;
  private Vector3 _initialPosition;
  private Vector3 _dragOffset;

  private PiranhaPuzzleBowl[] _bowls;
  private PiranhaPuzzleBowl _currentBowl;


  // Use this for initialization
  public void Start()
  {
    _fishSlots = new List<Slot>();
    _bowlSlot = null;

    // Only direct children named exactly fishSlot or bowlSlot count, and with several bowlSlot
    // children the last one wins.
    for (int i = 0; i < transform.childCount; ++i)
    {
      Transform t = transform.GetChild(i);
      if (t.name == "fishSlot")
        _fishSlots.Add(new Slot(t));
      if (t.name == "bowlSlot")
        _bowlSlot = new Slot(t);
    }

    _dragging = false;
    _initialPosition = transform.position;
    _dragOffset = Vector3.zero;

    // The cached array includes this bowl, which OnMouseUp skips; bowls created after Start are
    // not in it.
    _bowls = FindObjectsOfType(typeof(PiranhaPuzzleBowl)) as PiranhaPuzzleBowl[];
    _currentBowl = null;
  }

  /// <summary>
  /// Swaps the bowl's material and hides each fish it holds directly; fish in a nested bowl are not
  /// touched here.
  /// </summary>
  public void fillWithBlood()
  {
    renderer.material = bloodyMaterial;

    foreach (Slot slot in _fishSlots)
    {
      if (slot.occupant)
        slot.occupant.renderer.enabled = false;
    }
  }

  // Update is called once per frame
  public void Update()
  {
    if (_dragging)
    {
      transform.position = mousePositionToWorldPosition() + _dragOffset;
    }
  }

  public bool addFish(PiranhaPuzzleFish fish)
  {
    bool success = false;

    List<Slot> open = new List<Slot>();
    foreach (Slot slot in _fishSlots)
    {
      if (slot.occupant == null)
      {
        open.Add(slot);
      }
    }

    if (open.Count > 0)
    {
      // Random.Range with int bounds excludes the maximum, so the count gives every open slot a chance.
      Slot s = open[Random.Range(0, open.Count)];
      s.fill(fish.gameObject);
      // 4000 matches the fish's resting queue, keeping it drawn over bowls resting at 3000.
      fish.renderer.material.renderQueue = 4000;
      success = true;
    }

    return success;
  }

  public void removeFish(PiranhaPuzzleFish fish)
  {
    foreach (Slot slot in _fishSlots)
    {
      if (slot.occupant == fish.gameObject)
      {
        slot.empty();
        break;
      }
    }
  }

  public bool addBowl(PiranhaPuzzleBowl bowl)
  {
    // Only one nested bowl fits, and a bowl with no bowlSlot child refuses all bowls.
    if (_bowlSlot != null && _bowlSlot.occupant == null)
    {
      _bowlSlot.fill(bowl.gameObject, false);
      return true;
    }

    return false;
  }

  public void removeBowl(PiranhaPuzzleBowl bowl)
  {
    if (_bowlSlot.occupant == bowl.gameObject)
    {
      _bowlSlot.empty();
    }
  }

  public void OnMouseDown()
  {
    _dragging = true;
    _dragOffset = transform.position - mousePositionToWorldPosition();

    // While dragged, the bowl draws at 4001 and its fish at 4002, above fish resting at 4000;
    // OnMouseUp restores 3000 and 4000.
    renderer.material.renderQueue = 4001;

    foreach (Slot slot in _fishSlots)
    {
      if (slot.occupant)
        slot.occupant.renderer.material.renderQueue = 4002;
    }
  }
  public void OnMouseUp()
  {
    _dragging = false;

    // The old holder is released first, so a bowl dropped back where it was stays there.
    if (_currentBowl)
    {
      _currentBowl.removeBowl(this);
      _currentBowl = null;
    }

    PiranhaPuzzleBowl bowlHolder = null;
    foreach (PiranhaPuzzleBowl bowl in _bowls)
    {
      if (bowl != this)
      {
        // Only the dragged bowl's x/y is tested, with z set to the target's z so depth differences
        // are ignored.
        var b = bowl.collider.bounds;
        if (b.Contains(new Vector3(transform.position.x, transform.position.y, bowl.transform.position.z)))
        {
          if (bowl.addBowl(this))
          {
            bowlHolder = bowl;
            break;
          }
        }
      }
    }

    _currentBowl = bowlHolder;

    // A bowl that is not held is unparented and snaps back to where it was at Start.
    if (!_currentBowl)
    {
      transform.parent = null;

      transform.position = _initialPosition;
    }

    renderer.material.renderQueue = 3000;

    foreach (Slot slot in _fishSlots)
    {
      if (slot.occupant)
        slot.occupant.renderer.material.renderQueue = 4000;
    }
  }

  Vector3 mousePositionToWorldPosition()
  {
    // Mouse coordinates come from AspectUtility.mousePosition, with the start position's z as
    // depth.
    return Camera.main.ScreenToWorldPoint(new Vector3(AspectUtility.mousePosition.x, AspectUtility.mousePosition.y, _initialPosition.z));
  }
}
