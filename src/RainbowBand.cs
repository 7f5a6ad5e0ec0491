/*
 * Holds a single integer size value for this band.
 */
using UnityEngine;

public class RainbowBand : MonoBehaviour 
{
  public int size;
}
