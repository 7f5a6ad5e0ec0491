/*
 * Gives each platform its own stack of bands, created in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class RainbowPlatform : MonoBehaviour
{
	public Stack<RainbowBand> bands;

	public void Awake()
	{
		bands = new Stack<RainbowBand>();
	}
}
