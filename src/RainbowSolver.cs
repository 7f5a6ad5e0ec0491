/*
 * Runs a stacking puzzle of bands on platforms. A band moves to the platform at the given offset
 * only if it is on top there and the destination is empty or its top band is larger. Start sorts
 * the platforms by name and stacks every band on the first one; the level completes when the third
 * platform holds five bands.
 */
using UnityEngine;
using System.Collections.Generic;

public class RainbowSolver : PuzzleBase
{
	public ParticleSystem victoryEffect;

	private List<RainbowPlatform> _platforms;

	public void onRainbowButtonUp(RainbowBand target, int direction)
	{
		for (int i = 0; i < _platforms.Count; i++)
		{
			RainbowPlatform p = _platforms[i];
			if (p.bands.Count > 0 && p.bands.Peek() == target)
			{
				// direction is an index offset; for example, direction -1 from platform 0 is out
				// of range, so nothing moves.
				int destinationIndex = i + direction;
				if (destinationIndex >= 0 && destinationIndex < _platforms.Count)
				{
					if (_platforms[destinationIndex].bands.Count == 0 || _platforms[destinationIndex].bands.Peek().size > target.size)
					{
						_platforms[i].bands.Pop();
						_platforms[destinationIndex].bands.Push(target);
						target.transform.parent = _platforms[destinationIndex].transform;
						target.transform.localPosition = Vector3.zero;

						if (target.audio)
						{
							target.audio.Play();
						}
						// Stops after the move, because the band now sits on the destination and a
						// later index could match it again.
						break;
					}
				}
			}
		}
	}

	public void Start()
	{
		_platforms = new List<RainbowPlatform>(FindObjectsOfType(typeof(RainbowPlatform)) as RainbowPlatform[]);
		_platforms.Sort((l, r) => string.Compare(l.name, r.name));

		List<RainbowBand> bands = new List<RainbowBand>(FindObjectsOfType(typeof(RainbowBand)) as RainbowBand[]);
		// Sorting by name and then reversing pushes the last name first, so the first name ends on
		// top.
		bands.Sort((l, r) => string.Compare(l.name, r.name));
		bands.Reverse();
		foreach (RainbowBand band in bands)
		{
			_platforms[0].bands.Push(band);
		}
	}

	public void Update()
	{
		if (_platforms[2].bands.Count == 5)
		{
			queueLevelComplete(2);
		}
	}
}
