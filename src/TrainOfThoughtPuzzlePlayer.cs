/*
 * Replays a train-puzzle script through the input handler. An entry moves one block a set number
 * of times, sweeps every block in _slots one way, or triggers the shunter. NextMove is the
 * callback for each animated move, so each finished animation starts the next step. _loopCount
 * holds the repeats left and _slotIndex the sweep position; the entry index advances only when
 * both are reset. A shunt pauses the chain until Update sees the shunting flag cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainOfThoughtPuzzlePlayer : PuzzlePlayer {
    [System.Serializable]
    public class TrainOfThoughtBlockMove {
        public SlidingBlock block;
        public int moveCount;
        public SlidingBlockInputHandler.BlockMove move;
        public bool shunt;
        public bool allLeft;
        public bool allRight;
        public TrainOfThoughtBlockMove() {
            block = null;
            moveCount = 1;
            allLeft = false;
            allRight = false;
            shunt = false;
            move = SlidingBlockInputHandler.BlockMove.None;
        }
    }
    private bool _playing = false;
    int _index = 0;
    int _loopCount = 0;
    public SlidingBlockInputHandler _input;
    public Shunter _shunter;
    public List<SlotScript> _slots;
    SlotScript _previousSlot = null;
    public List<TrainOfThoughtBlockMove> _moves;

    private Vector3 targetPosition = Vector3.zero;
    int _slotIndex = -1;

    public static TrainOfThoughtPuzzlePlayer activePlayer = null;

    private void Start() {
        _input.resetDraggingBlock();
        EndPlayback();
    }
    bool _pendingShunting = false;

    private void Update() {
        // Resumes after a shunt once the input handler's shunting flag is false.
        if(_pendingShunting && !_input.isTrainPuzzle_Shunting) {
            _pendingShunting = false;
            NextMove();
        }
    }

    private void NextMove() {
        if(!_playing) return;
        // No repeats left and no sweep position mean the current entry is finished.
        if(_loopCount == 0 && _slotIndex == -1) {
            _index ++;
        }
        Debug.Log("NextMove: _index: " + _index);
        if (_index < _moves.Count || _loopCount > 0) {
            if(_loopCount == 0) {
                _loopCount = _moves[_index].moveCount;
            }
            
            Debug.Log("LoopCount: " + _loopCount);
            if(_moves[_index].shunt) {
                _slotIndex = -1;
                _loopCount = 0;
                _shunter.shunt();
                _pendingShunting = true;
            } else if(_moves[_index].allLeft || _moves[_index].allRight) {
                if(_moves[_index].allLeft) { // start on left and go right
                    SlidingBlock block;
                    getNextBlock(_slotIndex, true, out block);
                    if(block != null) {
                        _input.executeAnimatedMove(block, SlidingBlockInputHandler.BlockMove.Left, NextMove);
                        _loopCount --;
                    } else {
                        _loopCount = 0;
                        _slotIndex = -1;
                        NextMove();
                        return;
                    }
                    // Occupancy changes only when the animation ends, so this search finds the
                    // block just moved; _slotIndex steps to it and the next search starts past it.
                    if(_loopCount == 0) {
                        _loopCount = _moves[_index].moveCount;
                        _slotIndex = getNextBlock(_slotIndex, true, out block);
                    }
                } else if(_moves[_index].allRight) {
                    if(_slotIndex == -1) {
                        // The right sweep starts past the end of _slots and searches downward.
                        _slotIndex = _slots.Count;
                    }
                    SlidingBlock block;
                    getNextBlock(_slotIndex, false, out block);
                    if(block != null) {
                        _input.executeAnimatedMove(block, SlidingBlockInputHandler.BlockMove.Right, NextMove);
                        _loopCount --;
                    } else {
                        _loopCount = 0;
                        _slotIndex = -1;
                        NextMove();
                        return;
                    }
                    if(_loopCount == 0) {
                        _loopCount = _moves[_index].moveCount;
                        _slotIndex = getNextBlock(_slotIndex, false, out block);
                    }
                    if(_slotIndex >= _slots.Count) {
                        _slotIndex = -1;
                    }
                }
            } else if(!_input.isTrainPuzzle_Shunting) {
                _input.executeAnimatedMove(_moves[_index].block, _moves[_index].move, NextMove);
                _loopCount --;
            }
        } else {
            EndPlayback();
        }        
    }

    /// <summary>
    /// Scans upward from index when left is true and downward otherwise, recursing past empty
    /// slots. Returns the first occupied index with its block, or -1 and null at either end. With
    /// slots empty, A, empty, B: from -1 upward gives 1 and A; from 4 downward gives 3 and B.
    /// </summary>
    private int getNextBlock(int index, bool left, out SlidingBlock block) {
        //Yucky recursion! 
        if(!left) {
            index --;
            if(index < 0) {
                block = null;
                return -1;
            }
            if(_slots[index].blockCurrent != null) {
                block = _slots[index].blockCurrent;
                return index;
            }

            return getNextBlock(index, left, out block);          
        } else {
            index ++;
            if(index >= _slots.Count) {
                block = null;
                return -1;
            }
            if(_slots[index].blockCurrent != null) {
                block = _slots[index].blockCurrent;
                return index;
            }
            return getNextBlock(index, left, out block);          
        }
    }

    public void EndPlayback() {
        _playing = false;
        SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK = false;
        activePlayer = null;
        _loopCount = 0;
        _slotIndex = -1;
        // Judges the board once playback ends; checkSolution does nothing until the handler has
        // cached its slots.
        _input.checkSolution();
    }

    public override void StartPlayback() {
        // Only stops a player of this class, though the playback flag is shared with
        // SlidingBlockPuzzlePlayer.
        if (SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK && activePlayer) {
            activePlayer.EndPlayback();
        }
        _index = -1;
        SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK = true;
        activePlayer = this;
        _playing = true;
        NextMove();   
    }
}
