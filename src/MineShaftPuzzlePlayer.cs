using UnityEngine;
using System.Collections.Generic;

public class MineShaftPuzzlePlayer : PuzzlePlayer {
			bool _playing    = false ;
			int _index ;
			int _loopCount    = 0 ;
			
			public SlidingBlockInputHandler _input ;
			
			
			[System.Serializable]
			public class MineShaftBlockMove {
							public SlidingBlock block    = null ;
							public int moveCount    = 1 ;
							public SlidingBlockInputHandler.BlockMove move  = SlidingBlockInputHandler.BlockMove.None;
			}
			
			public List < MineShaftBlockMove > _moves ;
			
			Vector3 targetPosition  = Vector3.zero ;
			
			public static MineShaftPuzzlePlayer activePlayer  = null ;
			
			void  Start (){
				_input.resetDraggingBlock ();
				EndPlayback ();
			}

			void  Update (){
			
			}
			
			 /// <summary>
			 /// Replays hint moves one at a time; each move's completion callback calls this again
			 /// until the list runs out.
			 /// </summary>
			 void  NextMove (){
				// A move that ends after its playback was stopped goes no further.
				if (!_playing) {
					return;
				}
				
				// Only advance to the next entry once the current one has used up its moveCount
				// repeats.
				if (_loopCount == 0) {
					_index ++;
				}
				
				Debug.Log ("NextMove: _index: " + _index  );
				
				if (_index < _moves.Count || _loopCount > 0) {
					if (_loopCount == 0) {
						// A moveCount of 3 runs the same block move three times before _index
						// moves on.
						_loopCount = _moves [_index ].moveCount  ;
					}
					Debug.Log ("LoopCount: " + _loopCount  );
					_input.executeAnimatedMove (_moves [_index ].block  , _moves [_index ].move  , NextMove );
					_loopCount --;
				} else {
					EndPlayback ();
				}
			}
			
			public void  EndPlayback (){
				_playing = false;
				SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK = false;
				activePlayer = null;
				_loopCount = 0;
			}
			
			/// <summary>
			/// Only one player may replay at a time, so a running one is stopped first.
			/// </summary>
			public override void  StartPlayback (){
				if (SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK && (bool)activePlayer  ) {
					activePlayer.EndPlayback ();
				}
				
				// Starts at -1 because NextMove increments before reading.
				_index = -1;
				
				SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK = true;
				
				activePlayer = this;
				_playing = true;
				
				NextMove ();
				
			}
	}
