/*
 * Clicking this object asks the puzzle found at Start to check the player's answer.
 */
using UnityEngine;

public class MonkeyAndCoconutsDoneButton : MonoBehaviour
{
  private MonkeyAndCoconutsPuzzle _puzzle;

  public void OnMouseUpAsButton()
  {
    _puzzle.solve ();
  }

  public void Start()
  {
    _puzzle = FindObjectOfType (typeof(MonkeyAndCoconutsPuzzle)) as MonkeyAndCoconutsPuzzle;
  }
}
