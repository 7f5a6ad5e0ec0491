/*
 * Lets the player drag sliding blocks between grid slots, and replays scripted moves with
 * animation. A mouse-down on a block starts a drag. Update then makes the block follow the pointer
 * along one camera axis and commits a one-slot move each time the block covers a full slot step.
 * Mouse-up commits or reverts a partial step. Occupancy is held on both sides: each block lists
 * its occupiedSlots and each slot records its blockCurrent, and every move clears the old slots
 * before filling the new ones. While the static playback flag is set, mouse input is ignored and
 * executeAnimatedMove drives one block toward a target, calling back when it lands.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlidingBlockInputHandler : PuzzleBase {
    public GameObject victoryParticleEffect;
    /// <summary>
    /// Each direction maps to the matching connectingSlot field; None has no link, so it yields no
    /// target slots.
    /// </summary>
    public enum BlockMove { Up, Right, Down, Left, None };
    public delegate void SlidingBlockAnimationEndCallBack();
    /// <summary>
    /// Holds the single callback set by executeAnimatedMove, replaced on each call; Update invokes
    /// it once the animated block lands.
    /// </summary>
    public event SlidingBlockAnimationEndCallBack _callBack;
    /// <summary>
    /// Starts a drag only when none is in progress, and never during playback or while shunting.
    /// </summary>
    public void onBlockMouseDown(SlidingBlock block) {
        if (SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK)
            return;
        if(isTrainPuzzle_Shunting) {
            return;
        }
        if (_blockBeingDragged == false) {
            startDraggingBlock(block);
        }
    }

    public void onBlockMouseDrag(SlidingBlock block) {

    }

    /// <summary>
    /// Only a mouse-up on the block that started the drag ends it; mouse-up on any other block is
    /// ignored.
    /// </summary>
    public void onBlockMouseUp(SlidingBlock block) {
        if (SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK)
            return;
        if(isTrainPuzzle_Shunting) {
            return;
        }
        if (_blockBeingDragged == block) {   
            if (checkForValidMove(_blockBeingDragged, _currentMove)) {
                Vector3 currSlotCenter = Vector3.zero;
                foreach (SlotScript s in _blockBeingDragged.occupiedSlots)
                    currSlotCenter += s.transform.position;
                currSlotCenter /= _blockBeingDragged.occupiedSlots.Count;
                Vector3 nextSlotCenter = Vector3.zero;
                List<SlotScript> nextSlots = getConnectingSlotsForMove(_blockBeingDragged, _currentMove);
                foreach (SlotScript s in nextSlots)
                    nextSlotCenter += s.transform.position;
                nextSlotCenter /= nextSlots.Count;
                // blockCenter is the block's offset from its slot centroid, so currentMovement
                // reduces to the block's displacement since the drag or last step began.
                Vector3 blockCenter = _blockStartPosition - currSlotCenter;
                Vector3 currentMovement = _blockBeingDragged.transform.position - blockCenter - currSlotCenter;
                Vector3 intendedMovement = nextSlotCenter - currSlotCenter;
                // This is the fraction of one slot step already dragged: with slots 1 unit apart,
                // a block moved 0.3 gives 0.3 and commits, while 0.15 snaps back.
                float moveDistance = currentMovement.magnitude / intendedMovement.magnitude;
                if (moveDistance > 0.2f) {
                    executeMove(_blockBeingDragged, _currentMove);
                } else {
                    _blockBeingDragged.transform.position = _blockStartPosition; // revert back!   
                }
            } else {
                _blockBeingDragged.transform.position = _blockStartPosition; // revert back!
            }
            
            _blockBeingDragged = null;
            _blockStartPosition = Vector3.zero;
            

            // Runs after the drag is cleared, whether the move was committed or reverted.
            checkSolution();
        }
    }
    public void Start() {
        if (victoryParticleEffect)
            victoryParticleEffect.SetActive(false);
        // Caches every slot in the scene; checkSolution returns early until this has run.
        _puzzleSlots = FindObjectsOfType(typeof(SlotScript)) as SlotScript[];
    }
    Vector3 _lastRayCast = Vector3.zero;
    /// <summary>
    /// Casts from the near to the far plane under the mouse. On a miss it returns the last hit
    /// point, or zero if nothing was ever hit.
    /// </summary>
    private Vector3 doRaycast() {
        Vector3 v0 = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.mainCamera.near));
        Vector3 v1 = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.mainCamera.far));
        RaycastHit raycastHit;
        Vector3 dir = (v1 - v0).normalized;
        if (Physics.Raycast(v0, dir, out raycastHit)) {
            _lastRayCast = raycastHit.point;
            return raycastHit.point;
        }
        return _lastRayCast;
    }
    /// <summary>
    /// A zero dot product falls through to Up; GetHorizontalBlockMove likewise defaults to Right.
    /// </summary>
    private BlockMove GetVerticalBlockMove(float dragDot) {
        BlockMove move = BlockMove.Up;
        if (dragDot > 0f) {
            move = BlockMove.Up;
        } else if (dragDot < 0) {
            move = BlockMove.Down;
        }
        return move;
    }
    private BlockMove GetHorizontalBlockMove(float dragDot) {
        BlockMove move = BlockMove.Right;
        if (dragDot > 0) {
            move = BlockMove.Right;
        } else if (dragDot < 0) {
            move = BlockMove.Left;
        }
        return move;
    }
    public void Update() {
        // With no GameManager instance the handler always runs; with one, it runs only in the
        // level state.
        if (GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level) {
            return;
        }
        if (SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK) {
            if (_blockBeingDragged) {
                // SmoothDamp with a 0.15 smooth time eases the block in, carrying its velocity in
                // _animationVelocity between frames.
                _blockBeingDragged.transform.position = Vector3.SmoothDamp(_blockBeingDragged.transform.position, _animationTarget, ref _animationVelocity, 0.15f);
                if ((_animationTarget - _blockBeingDragged.transform.position).magnitude <= 0.0001f) {
                    List<SlotScript> nextSlots = getConnectingSlotsForMove(_blockBeingDragged, _currentMove);
                    // Old slots are cleared before new ones are set, because the two sets can
                    // share slots.
                    _blockBeingDragged.occupiedSlots.ForEach(s => s.occupySlot(null));
                    _blockBeingDragged.occupiedSlots = nextSlots;
                    _blockBeingDragged.occupiedSlots.ForEach(s => s.occupySlot(_blockBeingDragged));
                    // Reset comes before the callback, because the callback may start the next
                    // animated move, and a reset after it would clear that move's drag.
                    resetDraggingBlock();

                    if (_callBack != null) {
                        _callBack();
                    }
                }
            }
            return;
        }

        if (_blockBeingDragged) {
            Vector3 currentPosition = doRaycast();
            Vector3 dragDelta = currentPosition - _moveStartPosition;
            Debug.DrawRay(_moveStartPosition, dragDelta, Color.red, 1.0f);
            BlockMove possibleMove = BlockMove.None;

            float vDot = Vector3.Dot(dragDelta, Camera.mainCamera.transform.up);
            float hDot = Vector3.Dot(dragDelta, Camera.mainCamera.transform.right);
            
            // The larger component is tried first. If that way is blocked, the sign of the other
            // component picks a fallback, which is checked again below. A zero delta leaves None.
            if (Mathf.Abs(hDot) > Mathf.Abs(vDot)) {
                if (hDot > 0) {
                    possibleMove = BlockMove.Right;

                    if (!checkForValidMove(_blockBeingDragged, possibleMove)) {
                        possibleMove = GetVerticalBlockMove(vDot);
                    }

                } else if (hDot < 0) {
                    possibleMove = BlockMove.Left;

                    if (!checkForValidMove(_blockBeingDragged, possibleMove)) {
                        possibleMove = GetVerticalBlockMove(vDot);
                    }
                }
            } else {

                if (vDot > 0) {
                    possibleMove = BlockMove.Up;

                    if (!checkForValidMove(_blockBeingDragged, possibleMove)) {
                        possibleMove = GetHorizontalBlockMove(hDot);
                    }


                } else if (vDot < 0) {
                    possibleMove = BlockMove.Down;

                    if (!checkForValidMove(_blockBeingDragged, possibleMove)) {
                        possibleMove = GetHorizontalBlockMove(hDot);
                    }

                }
            }

            _currentMove = possibleMove;

            if (checkForValidMove(_blockBeingDragged, _currentMove)) {
                // Subtracting the grab offset stops the block jumping to the pointer; only the
                // world y or x follows, matching the chosen axis.
                Vector3 v0 = doRaycast() - _moveBlockOffset;
                if (_currentMove == BlockMove.Up || _currentMove == BlockMove.Down) {
                    _blockBeingDragged.transform.position = new Vector3(_blockBeingDragged.transform.position.x, v0.y, _blockBeingDragged.transform.position.z);
                } else if (_currentMove == BlockMove.Right || _currentMove == BlockMove.Left) {
                    _blockBeingDragged.transform.position = new Vector3(v0.x, _blockBeingDragged.transform.position.y, _blockBeingDragged.transform.position.z);
                }
                
                Vector3 currSlotCenter = Vector3.zero;
                foreach (SlotScript s in _blockBeingDragged.occupiedSlots)
                    currSlotCenter += s.transform.position;
                currSlotCenter /= _blockBeingDragged.occupiedSlots.Count;
                Vector3 nextSlotCenter = Vector3.zero;
                List<SlotScript> nextSlots = getConnectingSlotsForMove(_blockBeingDragged, _currentMove);
                foreach (SlotScript s in nextSlots)
                    nextSlotCenter += s.transform.position;
                nextSlotCenter /= nextSlots.Count;
                Vector3 blockCenter = _blockStartPosition - currSlotCenter;
                Vector3 currentMovement = _blockBeingDragged.transform.position - blockCenter - currSlotCenter;
                Vector3 intendedMovement = nextSlotCenter - currSlotCenter;
                // After a whole slot step the move is committed and the drag restarts from the new
                // spot, so one long drag can move a block several slots.
                if (currentMovement.magnitude >= intendedMovement.magnitude) {
                    executeMove(_blockBeingDragged, _currentMove);
                    startDraggingBlock(_blockBeingDragged);
                }
            } else if (_currentMove != BlockMove.None) {
                _blockBeingDragged.transform.position = _blockStartPosition; // revert back!
               
            }
        }

        // While a submarine puzzle has a queued victory, the main camera slides left at 3 units
        // per second while its local x is above -10.
        if(isSubmarinePuzzle && queuedVictory) {
            Vector3 lPos = Camera.main.transform.localPosition;
            if(lPos.x > -10f) {
                lPos.x -= Time.deltaTime * 3f;
                Camera.main.transform.localPosition = lPos;
            }
        }
	}

    /// <summary>
    /// Variant flags: shunting blocks mouse input, Quinties and Romeo change the solution check,
    /// and submarine adds the camera slide.
    /// </summary>
    public bool isRomeoPuzzle = false;
    public bool isTrainPuzzle_Shunting = false;
    public bool isSubmarinePuzzle = false;
    public bool isQuinties = false;
   
    /// <summary>
    /// Update measures drag progress from these start points and uses the difference as the grab
    /// offset.
    /// </summary>
    void startDraggingBlock(SlidingBlock block) {
        _blockBeingDragged = block;
        _moveStartPosition = doRaycast();
        _blockStartPosition = _blockBeingDragged.transform.position;
        _moveBlockOffset = _moveStartPosition - _blockStartPosition;
    }
    
    /// <summary>
    /// Clears the drag without touching _currentMove and re-checks the solution; playback calls
    /// this after each animated step.
    /// </summary>
    public void resetDraggingBlock() {
        _blockBeingDragged = null;
        _blockStartPosition = Vector3.zero;
        checkSolution();
    }
    
    /// <summary>
    /// Missing links are skipped, so a list shorter than occupiedSlots means the block would leave
    /// the grid.
    /// </summary>
    private List<SlotScript> getConnectingSlotsForMove(SlidingBlock block, BlockMove move) {
        List<SlotScript> occupiedSLots = block.occupiedSlots;
        List<SlotScript> connectingSlots = new List<SlotScript>();
        foreach (SlotScript s in occupiedSLots) {
            switch (move) {
                case BlockMove.Up:
                    if (s.connectingSlotUp)
                    connectingSlots.Add(s.connectingSlotUp);
                    break;
                case BlockMove.Right:
                    if (s.connectingSlotRight)
                    connectingSlots.Add(s.connectingSlotRight);
                    break;
                case BlockMove.Down:
                    if (s.connectingSlotDown)
                    connectingSlots.Add(s.connectingSlotDown);
                    break;
                case BlockMove.Left:
                    if (s.connectingSlotLeft)
                    connectingSlots.Add(s.connectingSlotLeft);
                    break;
            }
        }
        return connectingSlots;
    }

    /// <summary>
    /// Valid when every occupied slot has a neighbour that way, and each neighbour is free or held
    /// by this same block and is not inpassable. For a two-slot block in A and B moving toward C, B
    /// passes as its own slot, so only C must be free.
    /// </summary>
    private bool checkForValidMove(SlidingBlock block, BlockMove move) {
        List<SlotScript> connectingSlots = getConnectingSlotsForMove(block, move);
        bool isValid = block.occupiedSlots.Count == connectingSlots.Count;
        
        if (isValid) {
            foreach (SlotScript s in connectingSlots) {
                SlotScript slot = s;
                bool isFree = !slot.isSlotOccupied();
                bool occupiedByBlock = block.occupiedSlots.Find(o => o == slot);
                bool isInpassable = block.inpassableSlots.Find(o => o == slot);
                bool b = (isFree || occupiedByBlock) && !isInpassable;
                isValid = isValid && b;

                if (!isValid) {
                    break;
                }
            }


        }
        
        return isValid;
    }

    private void executeMove(SlidingBlock block, BlockMove move) {
        // The step offset comes from the drag block and _currentMove rather than the parameters;
        // both callers pass those same values.
        SlotScript firstSlot = _blockBeingDragged.occupiedSlots[0];
        SlotScript nextSlot = null;
        switch(_currentMove) {
            case BlockMove.Up:
                nextSlot = firstSlot.connectingSlotUp;
                break;
            case BlockMove.Right:
                nextSlot = firstSlot.connectingSlotRight;
                break;
            case BlockMove.Down:
                nextSlot = firstSlot.connectingSlotDown;
                break;
            case BlockMove.Left:
                nextSlot = firstSlot.connectingSlotLeft;
                break;
        }
        Vector3 diff = nextSlot.transform.position - firstSlot.transform.position;
        // Offsetting from the drag start snaps the block exactly one slot over, whatever the
        // pointer did.
        _blockBeingDragged.transform.position = _blockStartPosition + diff;
        List<SlotScript> nextSlots = getConnectingSlotsForMove(block, move);
        block.occupiedSlots.ForEach(s => s.occupySlot(null));
        block.occupiedSlots = nextSlots;
        block.occupiedSlots.ForEach(s => s.occupySlot(block));

    }

    /// <summary>
    /// During playback this starts a drag on the given block; otherwise it applies to the drag
    /// already in progress. Occupancy is only updated when Update finishes the animation.
    /// </summary>
    public void executeAnimatedMove(SlidingBlock block, BlockMove move, SlidingBlockAnimationEndCallBack callback) {
        Debug.Log("executeAnimatedMove " + block + " " + move);
        _callBack = callback;
        if (SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK) {
            startDraggingBlock(block);
            _currentMove = move;
        }
        Debug.Log(_blockBeingDragged);
        SlotScript firstSlot = _blockBeingDragged.occupiedSlots[0];
        SlotScript nextSlot = null;
        switch (_currentMove) {
            case BlockMove.Up:
                nextSlot = firstSlot.connectingSlotUp;
                break;
            case BlockMove.Right:
                nextSlot = firstSlot.connectingSlotRight;
                break;
            case BlockMove.Down:
                nextSlot = firstSlot.connectingSlotDown;
                break;
            case BlockMove.Left:
                nextSlot = firstSlot.connectingSlotLeft;
                break;
        }
        Vector3 diff = nextSlot.transform.position - firstSlot.transform.position;
        _animationTarget = _blockStartPosition + diff;
    }

    /// <summary>
    /// SmoothDamp target and velocity for the animated move in progress.
    /// </summary>
    Vector3 _animationTarget;
    Vector3 _animationVelocity;

    SlotScript[] _puzzleSlots;

    Vector3 _moveStartPosition = Vector3.zero;
    Vector3 _moveBlockOffset = Vector3.zero;

    SlidingBlock _blockBeingDragged = null;
    /// <summary>
    /// Block position when the drag or last committed step began; every revert returns here.
    /// </summary>
    Vector3 _blockStartPosition = Vector3.zero;

    BlockMove _currentMove = BlockMove.None;

    /// <summary>
    /// Each slot with correct blocks must have a collider carrying SlidingBlockCorrectBlock along
    /// +z, on a ray that starts 4 units toward -z and runs 6. Slots without correct blocks are
    /// skipped, so a board with none counts as solved.
    /// </summary>
    public void checkSolutionQuinties() {
        bool isSolved = true;
        foreach(SlotScript slot in _puzzleSlots) {
            if(slot.correctBlocks.Count > 0) {
                Vector3 start = slot.transform.position + Vector3.back * 4f;
                RaycastHit hit;
                if(Physics.Raycast(start, Vector3.forward, out hit, 6f)) {
                    Debug.DrawRay(start, Vector3.forward * 6, Color.red, 1f);
                    SlidingBlockCorrectBlock bc = hit.collider.gameObject.GetComponent<SlidingBlockCorrectBlock>();
                    if(bc == null) {
                        isSolved = false;
                        break;
                    }
                } else {
                    isSolved = false;
                    break;
                }
            }
        }

        if(isSolved) {
            onPuzzleSolved();
        }
    }

    /// <summary>
    /// Normally the puzzle is solved when every slot's block is correct, provided some slot lists
    /// correct blocks. Otherwise a Romeo puzzle is solved when each slot of the romeoTag block has,
    /// via connectingSlotDown, a block carrying either tag; other puzzles are not solved.
    /// </summary>
    public void checkSolution() {
        bool hasCorrectSlots = false;
        bool isSolved = true;
        
        if (_puzzleSlots == null)
            return;

        if(isQuinties) {
            checkSolutionQuinties();
            return;
        }

        foreach (SlotScript s in _puzzleSlots) {
            hasCorrectSlots = hasCorrectSlots || s.hasSolutionBlock();
            isSolved = isSolved && s.isCurrentBlockCorrect();
        }
        if (!hasCorrectSlots) {
            if (isRomeoPuzzle) {
                string romeoTag = "1";
                string julietTag = "2";
                SlidingBlock romeoBlock = GameObject.FindGameObjectWithTag(romeoTag).GetComponent<SlidingBlock>();
                isSolved = true;
                foreach(SlotScript oc in romeoBlock.occupiedSlots) {
                    if(!oc.connectingSlotDown || !oc.connectingSlotDown.blockCurrent) {
                        isSolved = false;
                    } else if(oc.connectingSlotDown.blockCurrent.tag != julietTag && oc.connectingSlotDown.blockCurrent.tag != romeoTag) {
                        isSolved = false;
                    }
                }
            } else {
                isSolved = false;
            }
        }
        if (isSolved) {
            onPuzzleSolved();
        }
    }

    /// <summary>
    /// Runs on every check that finds the board solved, and plays this component's clip through the
    /// GameManager's sfx source when both exist.
    /// </summary>
    private void onPuzzleSolved() {
        queueLevelComplete(4.0f);
        if(audio && GameManager.instance) {
            GameManager.instance.sfxSource.PlayOneShot(audio.clip);
        }
    }
}
