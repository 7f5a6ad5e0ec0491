/*
 * Runs a ring puzzle whose pieces sit in wedge-shaped slots around a centre. The order of _pieces
 * is the slot each piece occupies, and every frame Update turns that order into a target rotation
 * per piece and eases each piece towards it. Pieces report mouse down and up here. While a piece
 * is held, Update measures the angle dragged around the world origin, turns the piece and its
 * neighbour, and swaps them in the list once a full wedge is covered; mouse up completes a
 * half-wedge swap. Update then tests the order against a fixed cyclic sequence and queues level
 * completion, and a flag switches to a twelve-piece clock variant with its own sequence, material
 * and sounds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ElephantPuzzleSolver : PuzzleBase
{
    public int wedges = 6;
    /// <summary>
    /// Angle of one slot: pieces are placed at multiples of it, and a swap needs a full wedge while
    /// dragging or half a wedge on release.
    /// </summary>
    public float wedgeArc = 60f; // Degrees.
    public ParticleSystem victoryEffect;
    public bool isActuallyTheCuckooClockPuzzle;
    public Material cuckooClockPuzzleVictoryMaterial;
    public AudioClip cuckooWinSound;
    /// <summary>
    /// Keeps the clock variant's victory block, with its material, sound and completion call, from
    /// running more than once.
    /// </summary>
    private bool _cuckooSolved = false;

    /// <summary>
    /// Index i is the slot a piece occupies; Start fills this list and sorts it by id.
    /// </summary>
    private List<ElephantPuzzlePiece> _pieces;
    private ElephantPuzzlePiece _currentPiece;
    private Plane _dragPlane;
    /// <summary>
    /// Point on the drag plane that the current drag angle is measured from; it is reset after each
    /// swap during a drag.
    /// </summary>
    private Vector3 _dragStart;

    /// <summary>
    /// Does nothing once victory is queued. Otherwise it records the held piece and, when the mouse
    /// ray meets the drag plane, the start point; if the ray misses, the previous start point
    /// stays.
    /// </summary>
    public void onPieceMouseDown(ElephantPuzzlePiece piece)    // called from piece class.
    {
        if (queuedVictory)
        {
            return;
        }
        _currentPiece = piece;
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        float hit;
        if (_dragPlane.Raycast(ray, out hit))
        {
            _dragStart = ray.origin + (ray.direction * hit);
        }
    }

    public void onPieceMouseUp(ElephantPuzzlePiece piece)      // called from piece class.
    {
        if (queuedVictory)
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        float hit;
        if (_dragPlane.Raycast(ray, out hit))
        {
            Vector3 currentHit = ray.origin + (ray.direction * hit);
            // Both points lie on the z = 0 plane, so their cross product points along z and its
            // sign gives the drag direction, while Angle gives how far the drag swept around the
            // world origin.
            Vector3 cross = Vector3.Cross(currentHit, _dragStart).normalized;
            float turn = Vector3.Angle(currentHit, _dragStart);
            // If the held piece is not found in the list, the index defaults to 0.
            int selectedIndex = 0;
            for (int i = 0; i < _pieces.Count; i++)
            {
                if (_pieces[i] == _currentPiece)
                {
                    selectedIndex = i;
                    break;
                }
            }

            // Slide the pieces as if there was an edge between them.
            if (turn >= (wedgeArc * 0.5f))
            {
                // Assume we are now dragging our piece towards another.
                int swapTarget = selectedIndex + (int)cross.z;

                // Wrap around.
                if (swapTarget >= _pieces.Count)
                {
                    // Wrapping keeps the neighbour inside the ring: with six pieces, slot 5 plus 1
                    // becomes 0, and below, slot 0 minus 1 becomes 5.
                    swapTarget -= _pieces.Count;
                }
                if (swapTarget < 0)
                {
                    swapTarget += _pieces.Count;
                }

                // Swap target with piece we have dragged over.
                if (swapTarget != selectedIndex && _currentPiece != null)
                {
                    // Only insert the piece if the two pieces weren't locked.
                    bool pieceAlloweRotate = _currentPiece.allowRotate;
                    // A swap on release needs the drag to reach half a wedge (30 degrees with the
                    // default 60), and both pieces must allow rotation, so a locked piece never
                    // changes slot here.
                    bool pieceTargetAllowRotate = _pieces[swapTarget].allowRotate;
                    if (pieceAlloweRotate && pieceTargetAllowRotate)
                    {
                        ElephantPuzzlePiece pieceToSwap = _pieces[swapTarget];
                        _pieces[swapTarget] = _pieces[selectedIndex];
                        _pieces[selectedIndex] = pieceToSwap;
                    }
                }
            }
        }

        // Releasing ends the drag even when the ray misses the plane.
        _currentPiece = null;
    }

    public void Start()
    {
        // Gathers every piece in the scene and sorts them by ascending id, so the starting slot
        // order follows the ids.
        _pieces = new List<ElephantPuzzlePiece>(FindObjectsOfType(typeof(ElephantPuzzlePiece)) as ElephantPuzzlePiece[]);
        _pieces.Sort(delegate(ElephantPuzzlePiece l, ElephantPuzzlePiece r)
        {
            if (l.id < r.id)
            {
                return -1;
            }
            else if (l.id > r.id)
            {
                return 1;
            }
            return 0;
        });
        victoryEffect.enableEmission = false;
        // This plane passes through the world origin with its normal along z; drag points are
        // taken on it and drag angles are measured from the origin.
        _dragPlane = new Plane(-Vector3.forward, Vector3.zero);
    }

    // Update is called once per frame
    public void Update()
    {
        for (int i = 0; i < _pieces.Count; i++)
        {
            ElephantPuzzlePiece p = _pieces[i];
            // Rebuilds each target from slot order every frame, turning a piece by the gap between
            // its slot and its home slot (id minus one). With a 60 degree wedge, id 3 in slot 5
            // gets 60 × (5 − 2) = 180 degrees, and a piece in its home slot gets 0.
            p.targetRotation = Quaternion.AngleAxis(wedgeArc * (i - (p.id-1)), Vector3.up);
            // Resetting the position here drops the lift given to a held piece once it is no
            // longer held.
            p.transform.localPosition = Vector3.zero;
        }

        if (_currentPiece != null)
        {
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            float hit;
            if (_dragPlane.Raycast(ray, out hit))
            {
                Vector3 currentHit = ray.origin + (ray.direction * hit);
                // Direction and angle are recomputed every frame from _dragStart, in the same way
                // as on release.
                Vector3 cross = Vector3.Cross(currentHit, _dragStart).normalized;
                float turn = Vector3.Angle(currentHit, _dragStart);
                int selectedIndex = 0;
                for (int i = 0; i < _pieces.Count; i++)
                {
                    if (_pieces[i] == _currentPiece)
                    {
                        selectedIndex = i;
                        break;
                    }
                }
                // Actual rotation of the current piece.
                int swapTarget = selectedIndex + (int)cross.z;

                // If the held piece is locked, neither it nor its neighbours turn.
                bool pieceAlloweRotate = _currentPiece.allowRotate;
                if (pieceAlloweRotate)
                {
                    // Wrap around.
                    if (swapTarget >= _pieces.Count)
                    {
                        swapTarget -= _pieces.Count;
                    }
                    if (swapTarget < 0)
                    {
                        swapTarget += _pieces.Count;
                    }

                    // First do rotations.
                    if (swapTarget != selectedIndex)
                    {
                        // Only insert the piece if the two pieces weren't locked.
                        ElephantPuzzlePiece pieceI = _pieces[swapTarget];
                        pieceAlloweRotate = pieceI.allowRotate;
                        if (pieceAlloweRotate)
                        {
                            // The targets were rebuilt from slot order above, so this turn is
                            // added on top of the slot angle and does not accumulate across
                            // frames; the neighbour turns opposite to the held piece.
                            _pieces[swapTarget].targetRotation *= Quaternion.AngleAxis(cross.z > 0 ? -turn : turn, Vector3.up);
                            
                            // Then actual position swap.
                            if (turn >= wedgeArc)
                            {
                                // Once the drag covers a full wedge, the two pieces trade slots;
                                // the new slot angles then absorb the turn, and resetting
                                // _dragStart below restarts turn from zero.
                                ElephantPuzzlePiece pieceToSwap = _pieces[swapTarget];
                                _pieces[swapTarget] = _pieces[selectedIndex];
                                _pieces[selectedIndex] = pieceToSwap;

                                // Set new drag start now that the position has been swapped.
                                _dragStart = currentHit;
                            }
                        }
                        else // try a second rotation the way we are dragging!
                        {
                            // The neighbour is locked, so the next slot in the same direction is
                            // tried; the held piece can then pass the locked one, which keeps its
                            // own slot.
                            swapTarget += (int)cross.z;
                            // Wrap around.
                            if (swapTarget >= _pieces.Count)
                            {
                                swapTarget -= _pieces.Count;
                            }
                            if (swapTarget < 0)
                            {
                                swapTarget += _pieces.Count;
                            }
                            if (swapTarget != selectedIndex)
                            {
                                pieceI = _pieces[swapTarget];
                                pieceAlloweRotate = pieceI.allowRotate;
                                if (pieceAlloweRotate)
                                {
                                    _pieces[swapTarget].targetRotation *= Quaternion.AngleAxis(cross.z > 0 ? -turn : turn, Vector3.up);

                                    // Then actual position swap.
                                    if (turn >= wedgeArc)
                                    {
                                        ElephantPuzzlePiece pieceToSwap = _pieces[swapTarget];
                                        _pieces[swapTarget] = _pieces[selectedIndex];
                                        _pieces[selectedIndex] = pieceToSwap;

                                        // Set new drag start now that the position has been swapped.
                                        _dragStart = currentHit;
                                    }
                                }
                            }
                        }

                    }
                    // At this point pieceAlloweRotate holds the flag of the last piece looked at.
                    // The held piece therefore turns when no neighbour was chosen or a movable
                    // neighbour turned the other way, and does not turn when only locked ones were
                    // found.
                    if (pieceAlloweRotate)
                    {
                        // then rotate current one.
                        _currentPiece.targetRotation *= Quaternion.AngleAxis(cross.z > 0 ? turn : -turn, Vector3.up);
                        // The first loop lowers this lift again on the first frame after the drag
                        // ends.
                        _currentPiece.transform.localPosition = new Vector3(0, 0.02f, 0);
                    }
                }
            }
        }

        for (int i = 0; i < _pieces.Count; i++)
        {
            ElephantPuzzlePiece p = _pieces[i];
            Quaternion a = p.transform.localRotation;
            Quaternion b = p.targetRotation;
            // Eases toward the target by a factor of deltaTime × 12: at 60 frames per second, each
            // frame covers about a fifth of the remaining angle.
            p.transform.localRotation = Quaternion.Lerp(a, b, Time.deltaTime * 12f);
        }

        // Test for victory.
        bool victorious = true;
        if (isActuallyTheCuckooClockPuzzle)
        {
            for (int i = 0; i < _pieces.Count; i++)
            {
                // The clock sequence starts at id 12, so the check starts at that piece's slot and
                // reads the ring cyclically from there.
                if (_pieces[i].id == 12)
                {
                    int[] currentCorrect = { 12, 3, 10, 4, 8, 5, 11, 1, 7, 9, 6, 2 };
                    // Start the test here.
                    for (int j = 0; j < _pieces.Count; j++)
                    {
                        // The modulo wraps the read around the ring: with 12 pieces and id 12 in
                        // slot 9, j = 3 reads slot 0.
                        int wi = (i + j) % _pieces.Count;
                        if (_pieces[wi].id != currentCorrect[j])
                        {
                            victorious = false;
                            break;
                        }
                    }
                    break;  // quit iterating now.
                }
            }
        }
        else
        {
            // The same cyclic test for six pieces: if id 6 sits in slot 2, then slots 2, 3, 4, 5,
            // 0, 1 must hold ids 6, 2, 3, 4, 5, 1.
            int[] currentCorrect = { 6, 2, 3, 4, 5, 1 };
            for (int i = 0; i < _pieces.Count; i++)
            {
                if (_pieces[i].id == currentCorrect[0])
                {
                    // Start the test here.
                    for (int j = 0; j < _pieces.Count; j++)
                    {
                        int wi = (i + j) % _pieces.Count;
                        if (_pieces[wi].id != currentCorrect[j])
                        {
                            victorious = false;
                            break;
                        }
                    }
                    break;  // quit iterating now.
                }

            }
        }

        if (victorious)
        {
            // The clock variant enters this block only on its first win; the other variant enters
            // it on every frame it stays victorious.
            if (!isActuallyTheCuckooClockPuzzle || (isActuallyTheCuckooClockPuzzle && !_cuckooSolved))
            {
                if (isActuallyTheCuckooClockPuzzle)
                {
                    renderer.material = cuckooClockPuzzleVictoryMaterial;
                    audio.Stop();
                    audio.PlayOneShot(cuckooWinSound);
                    _cuckooSolved = true;
                }
                    onPieceMouseUp(_currentPiece);  // force the animation to blip off.
                    _currentPiece = null;
                    queueLevelComplete(4);             // Does not queue if already queued.
            }
        }
        
        // Restarts the clock's audio source whenever it stops, as long as the game manager exists
        // and is in the aiming state.
        if (isActuallyTheCuckooClockPuzzle && !audio.isPlaying && GameManager.instance && GameManager.instance.gameState == GameManager.GameState.GameState_LevelAim)
        {
            audio.Play();
        }
    }
}
