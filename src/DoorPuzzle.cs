/*
 * Records the player's single door choice. CheckSolution sets _picked, which Door checks to ignore
 * later clicks. It then queues level completion for the correct door, or failure after four
 * seconds for any other. Update mirrors whether the game manager is in its level state into
 * _showGUI.
 */
using UnityEngine;

public class DoorPuzzle : PuzzleBase
{
	public ParticleSystem victoryEffect;
	
	public bool _showGUI = false;
	public bool _picked = false;
	
	private float _doorOpenedStartTime = 0;
	
	private GUIStyle _doorTextStyle;
	
	
	void Start()
	{
		victoryEffect.enableEmission = false;
		_picked = false;
		_showGUI = false;
	}
	
	void Update()
	{
		if(GameManager.instance)
		    _showGUI = (GameManager.instance.gameState == GameManager.GameState.GameState_Level);
	}
	
	public void CheckSolution(Door door)
	{
		_picked = true;
		
		if(door.correctDoor)
		{
			queueLevelComplete(4.0f);
		}
		else
		{
			queueLevelFailed(4.0f, false);
			_doorOpenedStartTime = Time.time;
		}
			
	}
	
	public void OnEnable()
	{
		_showGUI = true;
	}
	
	public void OnDisabled()
	{
		_showGUI = false;
	}

}
