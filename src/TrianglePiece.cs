/*
 * Passes mouse press and release on this piece to the scene's TrianglePuzzle, which does the
 * dragging.
 */
using UnityEngine;

public class TrianglePiece : MonoBehaviour
{
    private TrianglePuzzle _puzzle;

    private void Start()
    {
        _puzzle = FindObjectOfType(typeof(TrianglePuzzle)) as TrianglePuzzle;
    }

    public void OnMouseDown()
    {
        _puzzle.onPieceMouseDown(this);
    }

    public void OnMouseUp()
    {
        _puzzle.onPieceMouseUp(this);
    }

    private void Update()
    {
    }
}
