/*
 * Replays a recorded list of rainbow moves on the RainbowSolver, one every 1.5 seconds. The static
 * fields mark that a playback is running and which player runs it, so starting one playback ends
 * any other. StartPlayback sets the index to -1 and calls NextMove, so the first move plays at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class RainbowPuzzlePlayer : PuzzlePlayer
{
	[System.Serializable]
	public class RainbowMove
	{
		public RainbowBand band;
		public int direction;

		public RainbowMove() 
		{
			band = null;
			direction = 0;
		}
	}

	public static bool RAINBOW_PLAYBACK = false;
	public static RainbowPuzzlePlayer activeRainbowPlayer;

	private bool _playing;
	private int _index;
	private Vector3 targetPosition = Vector3.zero;
	public RainbowSolver _solver;
	private float moveTimer;

	public List<RainbowMove> _moves;

	void Start()
	{
		EndPlayback();
	}

	void Update()
	{
		if (_playing)
		{
			moveTimer += Time.deltaTime;
			// The timer resets after each move, so moves come 1.5 seconds apart.
			if (moveTimer > 1.5f)
			{
				NextMove();
				moveTimer = 0f;
			}
		}
	}

	void NextMove()
	{
		_index++;
		Debug.Log("NextMove: _index: " + _index);
		// After the last move, playback ends and the static fields are cleared.
		if (_index < _moves.Count)
		{
			_solver.onRainbowButtonUp(_moves[_index].band, _moves[_index].direction);
		}
		else
		{
			EndPlayback();
		}
	}

	public void EndPlayback()
	{
		_playing = false;
		RainbowPuzzlePlayer.RAINBOW_PLAYBACK = false;
		RainbowPuzzlePlayer.activeRainbowPlayer = null;
	}

	public override void StartPlayback()
	{
		if (RainbowPuzzlePlayer.RAINBOW_PLAYBACK && RainbowPuzzlePlayer.activeRainbowPlayer)
		{
			RainbowPuzzlePlayer.activeRainbowPlayer.EndPlayback();
		}
		_index = -1;
		RainbowPuzzlePlayer.RAINBOW_PLAYBACK = true;
		RainbowPuzzlePlayer.activeRainbowPlayer = this;
		_playing = true;
		NextMove();
	}
}
