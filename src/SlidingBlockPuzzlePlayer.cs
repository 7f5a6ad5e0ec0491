/*
 * Replays a recorded list of block moves through the input handler, one animated move at a time.
 * StartPlayback sets the shared static playback flag and sets the index to -1. NextMove advances
 * the index and passes itself as the callback, so each finished animation starts the next, until
 * the list runs out and EndPlayback clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlidingBlockPuzzlePlayer : PuzzlePlayer {
    public static bool SLIDING_BLOCK_PLAYBACK = false;
    [System.Serializable]
    public class SlidingBlockMove {
        public SlidingBlock block;
        public SlidingBlockInputHandler.BlockMove move;
        public SlidingBlockMove() {
            block = null;
            move = SlidingBlockInputHandler.BlockMove.None;
        }
    }
    private bool _playing = false;
    int _index = 0;
    public SlidingBlockInputHandler _input;
    public List<SlidingBlockMove> _moves;

    private Vector3 targetPosition = Vector3.zero;
    private void Start() {
        _input.resetDraggingBlock();
        EndPlayback();
    }

    private void Update() {
    }

    private void NextMove() {
        // Once playback has ended, a late callback does not resume it.
        if(!_playing) return;
        _index ++;
        Debug.Log("NextMove: _index: " + _index);
        if (_index < _moves.Count) {
            _input.executeAnimatedMove(_moves[_index].block, _moves[_index].move, NextMove);
        } else {
            EndPlayback();
        }
    }

    public void EndPlayback() {
        _playing = false;
        SLIDING_BLOCK_PLAYBACK = false;
        activePlayer = null;
    }

    public static SlidingBlockPuzzlePlayer activePlayer;

    public override void StartPlayback() {
        // Only one player of this type plays at once; starting another ends the first.
        if (SLIDING_BLOCK_PLAYBACK && activePlayer) {
            activePlayer.EndPlayback();
        }
        _index = -1;
        SLIDING_BLOCK_PLAYBACK = true;
        activePlayer = this;
        _playing = true;
        NextMove();   
    }
}
