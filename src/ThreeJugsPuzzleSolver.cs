using UnityEngine;

public class ThreeJugsPuzzleSolver : PuzzleBase
{
	public ParticleSystem victoryFanfare;
	ThreeJugsPuzzleContainer[] _containers;

	// Use this for initialization
	public void Start () 
	{
		_containers = FindObjectsOfType(typeof(ThreeJugsPuzzleContainer))as ThreeJugsPuzzleContainer[];
	}
	
	// Update is called once per frame
	public void Update () 
	{
		foreach( ThreeJugsPuzzleContainer c in _containers)
		{
			// A jug holding exactly 4 wins. The call repeats every frame while that holds.
			if (c.level == 4)
			{
				queueLevelComplete(2.0f);
			}
		}
	}
}
