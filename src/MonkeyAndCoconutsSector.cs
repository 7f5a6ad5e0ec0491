/*
 * Holds the target coconut count for the section that begins at this sector.
 */
using UnityEngine;

public class MonkeyAndCoconutsSector : MonoBehaviour
{
  public int coconutsInSolution;
}
