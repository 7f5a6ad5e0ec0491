/*
 * Clicking spawns a whole coconut offset from this object by −120..120 in x, −150..−50 in y and
 * −10 in z.
 */
using UnityEngine;

public class MonkeyAndCoconutsTree : MonoBehaviour
{
  private MonkeyAndCoconutsPuzzle _puzzle;

  public void OnMouseUpAsButton()
  {
    _puzzle.spawnCoconut(transform.position + new Vector3(Random.Range(-120f, 120f), Random.Range(-50f, -150f), -10), false);
  }

  public void Start()
  {
    _puzzle = FindObjectOfType (typeof(MonkeyAndCoconutsPuzzle)) as MonkeyAndCoconutsPuzzle;
  }
}
