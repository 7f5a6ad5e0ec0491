/*
 * On click, forwards its target band and direction to the RainbowSolver found in the scene at
 * Start.
 */
using UnityEngine;

public class RainbowButton : MonoBehaviour
{
  public RainbowBand target;
  public int             direction;

  private RainbowSolver  _solver;

  public void OnMouseUpAsButton()
  {
    _solver.onRainbowButtonUp(target, direction);
  }

  public void Start()
  {
    _solver = FindObjectOfType(typeof(RainbowSolver)) as RainbowSolver;
  }
}
